/*
 * Country holds a vehicle's country with its identifier, name and base vehicle ID, and can be built
 * empty, from an XML element, or as a copy.
 */
namespace mellarel.WS
{
  using System.Runtime.InteropServices;
  using System.Xml;

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("E7D0C6A2-31F4-4D1B-8E0A-7B9F5C2D4A61")]
  public class Country : ICountry
  {
    public string Id { get; private set; }

    public string Description { get; private set; }

    public string BaseVehicleId { get; private set; }

    public Country()
    {

    }

    public Country(XmlElement xml, bool fromSearch)
    {
      Id = xml.GetElementsByTagName("CountryID")[0].InnerText;
      BaseVehicleId = xml.GetElementsByTagName("BaseVehicleID")[0].InnerText;

      // Search results carry the country's name under CountryDescription; the vehicles of an
      // engine and submodel use Description.
      Description = xml.GetElementsByTagName(fromSearch ? "CountryDescription" : "Description")[0].InnerText;
    }

    public Country(Country country)
    {
      Id = country.Id;
      Description = country.Description;
      BaseVehicleId = country.BaseVehicleId;
    }
  }
}
