/*
 * Make holds a make's identifier and name, and can be built empty, from a typed-in name, from an
 * XML element, or as a copy. It compares its name with an AAIA make name, ignoring case.
 */
namespace mellarel.WS
{
  using DotNetInterfaceUtilities;
  using System;
  using System.Runtime.InteropServices;
  using System.Xml;

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("7A51B71C-1278-4D86-AD55-2226E361D3F1")]
  public class Make : IMake
  {
    public string Id { get; private set; }

    public string Description { get; private set; }

    public string InitialDesc { get; private set; }

    public Make()
    {

    }

    public Make(string initialDesc)
    {
      InitialDesc = initialDesc;
    }

    public Make(XmlElement xml, bool fromSearch)
    {
      Id = xml.GetElementsByTagName("MakeID")[0].InnerText;
      Description = xml.GetElementsByTagName("MakeName")[0].InnerText;

      // Only search results set InitialDesc to the returned name; other XML leaves it null.
      if (fromSearch)
      {
        InitialDesc = Description;
      }
    }

    public Make(Make make)
    {
      Id = make.Id;
      Description = make.Description;
      InitialDesc = make.InitialDesc;
    }

    internal bool MatchesAAIA(string aaiaMake)
    {
      return Description.Equals(aaiaMake, StringComparison.InvariantCultureIgnoreCase);
    }
  }
}
