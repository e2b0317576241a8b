/*
 * Model holds a model's identifier, its name, its list of submodels and the index of the selected
 * submodel, which GetSelectedSubModel reads. The XML constructor loads every VehicleSubModel
 * element and splits the name into words so MatchesAAIA can compare names regardless of word
 * order. The copy constructor keeps only the one given submodel and selects it.
 */
namespace mellarel.WS
{
  using DotNetInterfaceUtilities;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Xml;

  [ClassInterface(ClassInterfaceType.None)]
  [Guid("30EA4186-1B80-404D-9AB0-E2F6313E9AF9")]
  public class Model : IModel
  {
    private List<SubModel> _subModels;
    private List<string> _descList;

    public string Id { get; private set; }

    public string Description { get; private set; }

    public string InitialDesc { get; private set; }

    public SubModel[] SubModels => _subModels.ToArray();

    /// <summary>
    /// -1 means nothing is selected, and GetSelectedSubModel then returns null.
    /// </summary>
    private int _selectedSubModel = -1;

    public Model()
    {
      _subModels = new List<SubModel>();
    }

    public Model(string initialDesc)
    {
      _subModels = new List<SubModel>();
      InitialDesc = initialDesc;
    }

    public Model(XmlElement xml, bool fromSearch)
    {
      _subModels = new List<SubModel>();
      Id = xml.GetElementsByTagName("ModelID")[0].InnerText;
      Description = xml.GetElementsByTagName("ModelName")[0].InnerText;
      _descList = Description.Split(new[] { ' ' }).ToList();
      XmlNodeList subModels = xml.GetElementsByTagName("VehicleSubModel");

      foreach (XmlElement sm in subModels)
      {
        _subModels.Add(new SubModel(sm));
      }

      if (fromSearch)
      {
        InitialDesc = Description;
      }
    }

    public Model(Model model, SubModel subModel)
    {
      Id = model.Id;
      Description = model.Description;
      InitialDesc = model.InitialDesc;
      _descList = model._descList;
      _subModels = new List<SubModel>();
      _subModels.Add(new SubModel(subModel));
      _selectedSubModel = 0;
    }

    public void SetSelectedSubModel(int index)
    {
      _selectedSubModel = index;
    }

    /// <summary>
    /// Selects by Id: an existing submodel with the same Id is selected; otherwise the given one is
    /// appended and selected. So this method never adds a second entry with an Id already in the
    /// list.
    /// </summary>
    public void SetSelectedSubModel(SubModel subModel)
    {
      if (_subModels.Select(s => s.Id).Contains(subModel.Id))
      {
        _selectedSubModel = _subModels.Select(s => s.Id).ToList().IndexOf(subModel.Id);
      }
      else
      {
        _subModels.Add(subModel);
        _selectedSubModel = _subModels.Count - 1;
      }
    }

    public SubModel GetSelectedSubModel()
    {
      if (_subModels.Count > 0 && _selectedSubModel >= 0)
        return _subModels[_selectedSubModel];
      return null;
    }

    internal bool MatchesAAIA(string aaiaModel)
    {
      if (Description.Equals(aaiaModel, StringComparison.InvariantCultureIgnoreCase))
      {
        return true;
      }
      else
      {
        // Word-set comparison: a model named "Alpha 1500" matches "1500 ALPHA" because both split
        // into two words and each AAIA word appears among the model's words, ignoring case.
        var aaiaDescList = aaiaModel.Split(new[] { ' ' }).ToList();
        if (aaiaDescList.Count != _descList.Count())
          return false;
        foreach (var aaiaWord in aaiaDescList)
        {
          if (!_descList.Contains(aaiaWord, StringComparer.InvariantCultureIgnoreCase))
            return false;
        }
        return true;
      }
    }
  }
}
