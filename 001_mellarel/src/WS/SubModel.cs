/*
 * SubModel holds a submodel's identifier and name, read from an XML element or copied. It compares
 * its name with an AAIA submodel name, ignoring case.
 */
namespace mellarel.WS
{
  using DotNetInterfaceUtilities;
  using System;
  using System.Runtime.InteropServices;
  using System.Xml;

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("4B82ACAE-6C36-4797-9C4C-38FD7DF64075")]
  public class SubModel : ISubModel
  {
    public string Id { get; set; }

    public string Description { get; set; }

    public SubModel(XmlElement xml)
    {
      Id = xml.GetElementsByTagName("SubModelID")[0].InnerText;
      Description = xml.GetElementsByTagName("SubModelName")[0].InnerText;
    }

    public SubModel(SubModel subModel)
    {
      Id = subModel.Id;
      Description = subModel.Description;
    }

    internal bool MatchesAAIA(string aaiaSubModel)
    {
      if (Description.Equals(aaiaSubModel, StringComparison.InvariantCultureIgnoreCase))
      {
        return true;
      }
      else if(Description.Equals("base", StringComparison.InvariantCultureIgnoreCase) && aaiaSubModel == "")
      {
        return true;
      }
      return false;
    }
  }
}
