/*
 * Engine holds an engine's identifier and description, and can be built empty, from a typed-in
 * description, from an XML element, or as a copy. It also tests whether its description contains
 * an AAIA vehicle's engine designation, ignoring case.
 */
namespace mellarel.WS
{
  using DotNetInterfaceUtilities;
  using System.Runtime.InteropServices;
  using System.Xml;


  [ClassInterface(ClassInterfaceType.None)]
  [Guid("26781D31-8924-4048-B019-32283C677989")]
  public class Engine : IEngine
  {
    public string Id { get; private set; }

    public string Description { get; private set; }

    public string InitialDesc { get; private set; }

    public Engine()
    {

    }

    public Engine(string initialDesc)
    {
      InitialDesc = initialDesc;
    }

    public Engine(XmlElement xml, bool fromSearch)
    {
      Id = xml.GetElementsByTagName("EngineID")[0].InnerText;

      // Search results carry the engine text under EngineDescription and also record it as
      // InitialDesc. Other responses use Description and leave InitialDesc null.
      if (fromSearch)
      {
        Description = InitialDesc = xml.GetElementsByTagName("EngineDescription")[0].InnerText;
      }
      else
      {
        Description = xml.GetElementsByTagName("Description")[0].InnerText;
      }
    }

    public Engine(Engine engine)
    {
      Id = engine.Id;
      Description = engine.Description;
      InitialDesc = engine.InitialDesc;
    }

    public bool MatchesAAIA(AAIAVehicle veh)
    {
      return (Description ?? InitialDesc).ToUpper().Contains(veh.EngDesg.ToUpper());
    }
  }
}
