/*
 * MotorVehicle holds a vehicle selection as a chain: year, make, model, submodel, engine, country.
 * Setting any link clears every link after it, and setting the country also clears the minor
 * attributes and copies the country's base vehicle ID. Minor attributes arrive from configuration
 * responses through PopulateValidMinorAttributes. When a response lists more than one value for an
 * attribute, CheckForAmbiguousMinorAttributes asks the user to choose and then throws to stop
 * parsing. One lock object guards the minor attributes across threads, and once IsValid holds, the
 * vehicle supplies profile XML and query parameters.
 */
namespace mellarel.WS
{
  using log4net;
  using mellarel.WS.MA;
  using System;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Xml;
  using System.Xml.Linq;

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("540CF3DD-9D0F-4DA6-97FE-9D76EF0309C3")]
  public class MotorVehicle : IMotorVehicle
  {
    private string _year;
    private Make _make;
    private Model _model;
    private Engine _engine;
    private Country _country;
    private MinorAttributes _minorAttributes;
    
    public string Year
    {
      get { return _year; }
      // Setting Make to null cascades through the later setters, so changing the year clears make,
      // model, engine, country and minor attributes.
      set { Make = null; _year = value; }
    }

    public Make Make
    {
      get { return _make; }
      set { Model = null; _make = value; }
    }

    public Model Model
    {
      get { return _model; }
      set { Engine = null; _model = value; }
    }

    public SubModel SubModel
    {
      // The submodel is not stored here; it is the model's selected submodel, or null when there
      // is no model.
      get { return (Model != null) ? this.Model.GetSelectedSubModel() : null; }
    }

    public Engine Engine
    {
      get { return _engine; }
      set { Country = null; _engine = value; }
    }

    public Country Country
    {
      get { return _country; }
      set
      {
        // Base Vehicle ID may have been overridden by minor 
        // attribute decisions. We need to clear those minor selections.
        ClearMinorAttributes();

        _country = value;
        // A missing country gives an empty string rather than null, so this setter never leaves
        // BaseVehicleId null.
        BaseVehicleId = (_country == null) ? "" : _country.BaseVehicleId;
      }
    }

    public string Vin { get; set; }

    public string BaseVehicleId { get; set; }

    public string Description { get { return GenerateDescription(); } }

    /// <summary>
    /// Every method that reads or replaces _minorAttributes locks on this object. C# locks are
    /// reentrant, so RequestUserClarification can run while CheckForAmbiguousMinorAttributes
    /// already holds the lock.
    /// </summary>
    private object _clarificationLockObject = new object();
    private string _finalizationDescription = "";

    public MotorVehicle()
    {

    }

    /// <summary>
    /// Create a new MotorVehicle with duplicate properties
    /// </summary>
    /// <returns>a duplicate of the vehicle</returns>
    public MotorVehicle Duplicate()
    {
      return new MotorVehicle(this);
    }

    public MotorVehicle(string year, Make make, Model model, SubModel subModel, Engine engine, Country country)
    {
      // Assignments follow the chain order because each setter clears the later fields; assigning
      // Year last would wipe everything else.
      this.Year = year;
      this.Make = new Make(make);
      this.Model = new Model(model, subModel);
      this.Engine = new Engine(engine);
      this.Country = new Country(country);
    }

    static readonly ILog log = Logger.GetLog(typeof(MotorVehicle));

    public MotorVehicle(XmlElement xml)
    {
      this.Year = xml.GetElementsByTagName("Year")[0].InnerText;
      // The Country setter at the end overwrites this value with the country's own base vehicle
      // ID.
      this.BaseVehicleId = xml.GetElementsByTagName("BaseVehicleID")[0].InnerText;
      this.Make = new Make(xml, true);
      this.Model = new Model(xml, true);
      // Selects the matching submodel from the model's list, or adds this one if the list lacks
      // its Id.
      this.Model.SetSelectedSubModel(new SubModel(xml));
      this.Engine = new Engine(xml, true);
      this.Country = new Country(xml, true);
    }

    /// <summary>
    /// Creates a duplicate of the vehicle passed
    /// </summary>
    /// <param name="vehicle">the vehicle to duplicate</param>
    public MotorVehicle(MotorVehicle vehicle)
    {
      this.Year = vehicle.Year;
      this.Make = new Make(vehicle.Make);
      // The model copy keeps only the currently selected submodel.
      this.Model = new Model(vehicle.Model, vehicle.SubModel);
      this.Engine = new Engine(vehicle.Engine);
      this.Country = new Country(vehicle.Country);
    }

    /// <summary>
    /// Flag to report whether Vehicle is valid for making requests.
    /// </summary>
    /// <returns></returns>
    public bool IsValid()
    {
      // A vehicle is valid once it has a country with a base vehicle ID and an ID, an engine with
      // an ID, and a selected submodel with an ID. Year and Make are not checked.
      return Country != null && !String.IsNullOrEmpty(Country.BaseVehicleId) && !String.IsNullOrEmpty(Country.Id)
      && Engine != null && !String.IsNullOrEmpty(Engine.Id) 
      && Model != null && Model.GetSelectedSubModel() != null && !String.IsNullOrEmpty(Model.GetSelectedSubModel().Id);
    }

    public void RequestUserClarification(string key, WSClient wsClient)
    {
      lock (_clarificationLockObject)
      {
        if (_minorAttributes == null)
        {
          // This should never happen, but just in case...
          wsClient.PopulateValidVehicleConfigurations(this);
        }

        // A true return from the minor attributes triggers a fresh
        // PopulateValidVehicleConfigurations call for this vehicle.
        if (_minorAttributes.RequestUserClarification(key))
        {
          wsClient.PopulateValidVehicleConfigurations(this);
        }
      }
    }

    /// <summary>
    /// Looks through the Attributes section of an XML response for ambiguity
    /// </summary>
    /// <param name="xmlString">XML response containing Attributes section</param>
    /// <param name="wsClient">WSClient for calling PopulateValidVehicleConfigurations. Must not be null</param>
    internal void CheckForAmbiguousMinorAttributes(string xmlString, WSClient wsClient)
    {
      CheckForAmbiguousMinorAttributes(XDocument.Parse(xmlString), wsClient);
    }

    /// <summary>
    /// Looks through the Attributes section of an XML response for ambiguity
    /// </summary>
    /// <param name="xDoc">XDocument representing the XML response</param>
    /// <param name="wsClient">WSClient for calling PopulateValidVehicleConfigurations. Must not be null</param>
    internal void CheckForAmbiguousMinorAttributes(XDocument xDoc, WSClient wsClient)
    {
      // Big thread lock to protect modifying the Vehicle as it currently is from other threads.
      lock (_clarificationLockObject)
      {
        // Only the first Attributes element is examined; a response without one passes unchanged.
        var attributes = xDoc.Descendants("Attributes").FirstOrDefault();
        if (attributes != null)
        {
          // CheckAttribute throws on the first attribute with more than one value, so later
          // attributes are checked only when all earlier ones are unambiguous.
          CheckAttribute(attributes, wsClient, "AX", "AxleTypes", "AxleTypeInfo");
          CheckAttribute(attributes, wsClient, "BD", "BedTypes", "BedTypeInfo");
          CheckAttribute(attributes, wsClient, "BS", "BodyStyles", "BodyStyleInfo");
          CheckAttribute(attributes, wsClient, "BR", "Brakes", "BrakeInfo");
          CheckAttribute(attributes, wsClient, "CB", "CabTypes", "CabTypeInfo");
          CheckAttribute(attributes, wsClient, "DT", "DriveTypes", "DriveTypeInfo");
          CheckAttribute(attributes, wsClient, "MB", "ManufacturerBodyCodes", "ManufacturerBodyCodeInfo");
          CheckAttribute(attributes, wsClient, "SP", "Springs", "SpringInfo");
          CheckAttribute(attributes, wsClient, "ST", "Steering", "SteeringInfo");
          CheckAttribute(attributes, wsClient, "TR", "Transmissions", "TransmissionInfo");
          CheckAttribute(attributes, wsClient, "WB", "WheelBases", "WheelBaseInfo");
        }
      }
    }

    /// <summary>
    /// Parses a configuration XML response and updates the valid (minor) attributes.
    /// </summary>
    /// <param name="configurations"></param>
    internal void PopulateValidMinorAttributes(string configurations)
    {
      lock (_clarificationLockObject)
      {
        // Parsed configurations are merged into the existing minor attributes through Update, or
        // become the minor attributes when there are none yet.
        MinorAttributes newAttributes = new MinorAttributes(configurations);

        if (_minorAttributes != null)
        {
          _minorAttributes.Update(newAttributes);
        }
        else
        {
          _minorAttributes = newAttributes;
        }
      }
    }

      /// <summary>
      /// Returns the base of the query params for making a service request.
      /// </summary>
      /// <returns></returns>
    internal string GetQueryParamsBase()
    {
      // SubModel, Engine and Country must all be set. For example, submodel 12, engine 34 and
      // country 2 with no minor attributes give "?SM=12&EN=34&CO=2&Active=true".
      return "?SM=" + SubModel.Id + "&EN=" + Engine.Id + "&CO=" + Country.Id + GetMinorParams() + "&Active=true";
    }

    /// <summary>
    /// Clears all data related to minor attributes.
    /// Should only be used as necessary (corresponding to a new VehicleProfile query)
    /// </summary>
    internal void ClearMinorAttributes()
    {
      lock (_clarificationLockObject)
      {
        _minorAttributes = null;
      }
    }

    /// <summary>
    /// Returns an XML VehicleProfile element for use with WS3 Profile querying
    /// </summary>
    /// <returns></returns>
    internal string GetProfileXml()
    {
      // An incomplete vehicle yields an empty string, so callers get no profile rather than one
      // with missing IDs.
      if (!IsValid())
        return "";

      // The attribute ID is the country's base vehicle ID, not the BaseVehicleId property. A null
      // Vin yields an empty VIN element.
      return "<VehicleProfile><AttributeStandard>MOTOR</AttributeStandard><AttributeType>BaseVehicleID</AttributeType>" +
        "<AttributeID>" + Country.BaseVehicleId + "</AttributeID>" +
        "<Country><CountryID>" + Country.Id + "</CountryID></Country>" +
        "<Engine><EngineID>" + Engine.Id + "</EngineID></Engine>" +
        "<SubModel><SubModelID>" + Model.GetSelectedSubModel().Id + "</SubModelID></SubModel>" +
        "<VIN>" + Vin + "</VIN></VehicleProfile>";
    }

    public string FinalizationDescription
    {
      get
      {
        return _finalizationDescription;
      }
    }

    /// <summary>
    /// Builds the text from only the chosen parts, putting one, two and four spaces before
    /// submodel, engine and country, as GenerateDescription does. The model part replaces earlier
    /// text, while the other parts append, so with includeModel false they extend the previous
    /// value.
    /// </summary>
    internal void SetFinalizationDescription(bool includeModel, bool includeSubModel, bool includeEngine, bool includeCountry)
    {
      if (includeModel)
      {
        _finalizationDescription = Model.Description;
      }
      if (includeSubModel)
      {
        _finalizationDescription += " " + SubModel.Description;
      }
      if (includeEngine)
      {
        _finalizationDescription += "  " + Engine.Description;
      }
      if (includeCountry)
      {
        _finalizationDescription += "    " + Country.Description;
      }
    }

    private string GetMinorParams()
    {
      lock (_clarificationLockObject)
      {
        // With no minor attributes, no extra parameters are added.
        return (_minorAttributes != null) ? _minorAttributes.GetParams() : "";
      }
    }

    /// <summary>
    /// Generates a full description for the vehicle.
    /// </summary>
    /// <returns></returns>
    private string GenerateDescription()
    {
      // Each part is appended only while every earlier part is present, so a missing model also
      // drops submodel, engine and country.
      string description = Year;
      if (Make != null)
      {
        description += " " + Make.Description;
        if (Model != null)
        {
          description += " " + Model.Description;
          if (SubModel != null)
          {
            description += " " + SubModel.Description;
            if (Engine != null)
            {
              description += "  " + Engine.Description;
              if (Country != null)
              {
                description += "    " + Country.Description;
              }
            }
          }
        }
      }
      return description;
    }

    /// <summary>
    /// Checks an Attribute section of an XDocument for ambiguous data.
    /// Will throw an AVE-handled exception if ambiguous data found.
    /// </summary>
    /// <param name="attributes">a single Attributes element</param>
    /// <param name="wsClient"></param>
    /// <param name="elementsName">Name to search for the elements element</param>
    /// <param name="infoElementName">Name of the child element within the elements element to search for</param>
    /// <param name="key">Key to request clarification on, if need be</param>
    private void CheckAttribute(XElement attributes, WSClient wsClient, string key, string elementsName, string infoElementName)
    {
      var element = attributes.Element(elementsName);
      if (element != null && element.Elements(infoElementName).Count() > 1)
      {
        // Clarification is requested before the throw. The exception then abandons the current
        // response parsing and propagates out of CheckForAmbiguousMinorAttributes.
        RequestUserClarification(key, wsClient);

        // After requesting clarification, need to throw a dummy exception to 
        // cancel the current (fake) response parsing.
        throw new Exception("AVE handled");
      }
    }
  }
}
