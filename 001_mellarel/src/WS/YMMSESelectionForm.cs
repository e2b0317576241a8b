/*
 * Fills a chain of dropdowns (year, make, model, sub-model, engine, then country when needed),
 * where each choice narrows the next web-service query. A commit writes the chosen item into
 * _selectedVehicle, clears every box below it, and starts the background worker for the next
 * level. That worker's completion handler binds the results. If one entry matches the known
 * _aswVehicle text, it selects and commits that entry automatically, so known vehicles cascade
 * down without user input. The constructor used decides the starting level, and
 * FreezeUI/UnfreezeUI bracket every worker run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DotNetInterfaceUtilities.UI;

namespace mellarel.WS
{
  public partial class YMMSESelectionForm : Form
  {
    /// <summary>
    /// Each worker runs one web-service lookup off the UI thread and is created only by its
    /// Init…Handling method, so that method must run before the Commit step that starts the worker.
    /// </summary>
    private BackgroundWorker _bwYear = null;
    private BackgroundWorker _bwMake = null;
    private BackgroundWorker _bwModel = null;
    private BackgroundWorker _bwEngine = null;

    private WSClient _wsClient = null;

    /// <summary>
    /// Enabled states saved by FreezeUI and restored by UnfreezeUI; one freeze must be followed by
    /// one unfreeze, or the saved values would be overwritten with all-false.
    /// </summary>
    private bool _yearUnfreezeVal = false;
    private bool _makeUnfreezeVal = false;
    private bool _modelUnfreezeVal = false;
    private bool _subModelUnfreezeVal = false;
    private bool _engineUnfreezeVal = false;
    
    /// <summary>
    /// _aswVehicle supplies the text values used for the title and for automatic matching, and this
    /// form only reads it; _selectedVehicle is the caller's object that receives every committed
    /// choice.
    /// </summary>
    private AswVehicle _aswVehicle = null;
    private MotorVehicle _selectedVehicle = null;

    /// <summary>
    /// Each list-taking constructor sets at most one of these lists, and InitState uses that list
    /// to decide which level the user starts at.
    /// </summary>
    private List<Engine> _engines = null;
    private List<SubModel> _subModels = null;
    private List<Model> _models = null;
    private List<Make> _makes = null;

    private List<MotorVehicle> _searchVehicles = null;

    /// <summary>
    /// Only stores dependencies; no lookup runs until the form loads.
    /// </summary>
    public YMMSESelectionForm(WSClient wsClient, AswVehicle aswVehicle, MotorVehicle selectedVehicle)
    {
      InitializeComponent();

      _aswVehicle = aswVehicle;
      _selectedVehicle = selectedVehicle;
      _wsClient = wsClient;
    }

    /// <summary>
    /// With an engine list given, selectedVehicle must already carry Year, Make, Model and
    /// SubModel, because RunWithSubModelMatch reads their descriptions.
    /// </summary>
    public YMMSESelectionForm(WSClient wsClient, AswVehicle aswVehicle, MotorVehicle selectedVehicle, List<Engine> engines) : this(wsClient, aswVehicle, selectedVehicle)
    {
      _engines = engines;
    }

    /// <summary>
    /// With a sub-model list given, selectedVehicle must already carry Year, Make and Model.
    /// </summary>
    public YMMSESelectionForm(WSClient wsClient, AswVehicle aswVehicle, MotorVehicle selectedVehicle, List<SubModel> subModels) : this(wsClient, aswVehicle, selectedVehicle)
    {
      _subModels = subModels;
    }

    /// <summary>
    /// With a model list given, selectedVehicle must already carry Year and Make.
    /// </summary>
    public YMMSESelectionForm(WSClient wsClient, AswVehicle aswVehicle, MotorVehicle selectedVehicle, List<Model> models) : this(wsClient, aswVehicle, selectedVehicle)
    {
      _models = models;
    }

    /// <summary>
    /// With a make list given, selectedVehicle must already carry Year.
    /// </summary>
    public YMMSESelectionForm(WSClient wsClient, AswVehicle aswVehicle, MotorVehicle selectedVehicle, List<Make> makes) : this(wsClient, aswVehicle, selectedVehicle)
    {
      _makes = makes;
    }

    /// <summary>
    /// InitState does not look at the stored search list, so this overload runs the full lookup
    /// starting from year.
    /// </summary>
    public YMMSESelectionForm(WSClient wsClient, AswVehicle aswVehicle, MotorVehicle selectedVehicle, List<MotorVehicle> searchVehicles) : this(wsClient, aswVehicle, selectedVehicle)
    {
      _searchVehicles = searchVehicles;
    }

    /// <summary>
    /// Builds the title from whatever vehicle text is known, appending each part only when it is
    /// non-empty, then starts the selection flow.
    /// </summary>
    private void YMMSESelectionForm_Load(object sender, EventArgs e)
    {
      Text = "                                                      ";

      // The VIN assignment replaces the blank title, and later parts append to it.
      if (!string.IsNullOrEmpty(_aswVehicle.Vin))
        Text = "                 " + _aswVehicle.Vin;
      if (!string.IsNullOrEmpty(_aswVehicle.Year))
        Text += "        " + _aswVehicle.Year;
      if (!string.IsNullOrEmpty(_aswVehicle.Make))
        Text += " " + _aswVehicle.Make;
      if (_aswVehicle.Model != null && !string.IsNullOrEmpty(_aswVehicle.Model))
        Text += " " + _aswVehicle.Model;
      if (_aswVehicle.SubModel != null && !string.IsNullOrEmpty(_aswVehicle.SubModel))
        Text += " " + _aswVehicle.SubModel;
      if (_aswVehicle.Engine != null && !string.IsNullOrEmpty(_aswVehicle.Engine))
        Text += "    " + _aswVehicle.Engine;

      InitState();
    }

    #region INITIALIZATION / QUERIES

    /// <summary>
    /// The first non-null list decides the starting level; each branch fixes the levels above it
    /// and opens the given list.
    /// </summary>
    private void InitState()
    {
      if (_makes != null)
      {
        RunWithYearMatch();
      }
      else if (_models != null)
      {
        RunWithMakeMatch();
      }
      else if (_subModels != null)
      {
        RunWithModelMatch();
      }
      else if (_engines != null)
      {
        RunWithSubModelMatch();
      }
      else
      {
        RunWithNoMatch();
      }
    }

    /// <summary>
    /// All workers are created before the year lookup, so that each completion handler can start
    /// the next level. The UI stays frozen until the years arrive.
    /// </summary>
    private void RunWithNoMatch()
    {
      FreezeUI();

      InitYearHandling();

      InitMakeHandling();
      InitModelHandling();
      InitEngineHandling();

      _bwYear.RunWorkerAsync();
    }

    /// <summary>
    /// Year is shown fixed and the make list comes from the caller. Model and engine workers are
    /// still needed, because a make commit runs the model lookup and a sub-model commit runs the
    /// engine lookup.
    /// </summary>
    private void RunWithYearMatch()
    {
      CompleteElement(cmboYear, _selectedVehicle.Year);

      InitElement(cmboMake, _makes);

      InitModelHandling();
      InitEngineHandling();
    }

    private void RunWithMakeMatch()
    {
      CompleteElement(cmboYear, _selectedVehicle.Year);
      CompleteElement(cmboMake, _selectedVehicle.Make.Description);

      InitElement(cmboModel, _models);

      InitEngineHandling();
    }

    private void RunWithModelMatch()
    {
      CompleteElement(cmboYear, _selectedVehicle.Year);
      CompleteElement(cmboMake, _selectedVehicle.Make.Description);
      CompleteElement(cmboModel, _selectedVehicle.Model.Description);

      InitElement(cmboSubModel, _subModels);

      cmboSubModel.SelectionChangeCommitted += cmboSubModel_SelectionChangeCommitted;

      InitEngineHandling();
    }

    /// <summary>
    /// No worker is created here: the engine list is given, and CommitEngine goes straight to the
    /// synchronous country lookup.
    /// </summary>
    private void RunWithSubModelMatch()
    {
      CompleteElement(cmboYear, _selectedVehicle.Year);
      CompleteElement(cmboMake, _selectedVehicle.Make.Description);
      CompleteElement(cmboModel, _selectedVehicle.Model.Description);
      CompleteElement(cmboSubModel, _selectedVehicle.SubModel.Description);
      InitElement(cmboEngine, _engines);

      cmboEngine.SelectionChangeCommitted += cmboEngine_SelectionChangeCommitted;
    }

    /// <summary>
    /// Shows a settled value as the only entry of a disabled box. For example, year "2010" appears
    /// alone and greyed.
    /// </summary>
    private void CompleteElement(ComboBox cmbo, string displayText)
    {
      cmbo.DataSource = new List<string> { displayText };
      cmbo.Text = displayText;
      cmbo.Enabled = false;
    }

    /// <summary>
    /// Binds the caller's list using Description for display, and opens the dropdown so the user
    /// can pick at once.
    /// </summary>
    private void InitElement(ComboBox cmbo, object dataSource)
    {
      cmbo.DisplayMember = "Description";
      cmbo.DataSource = dataSource;
      cmbo.Enabled = true;
      cmbo.DroppedDown = true; 
    }

    #endregion // INITIALIZATION / QUERIES

    #region YEAR

    private void InitYearHandling()
    {
      _bwYear = new BackgroundWorker();
      _bwYear.DoWork += bwYear_DoWork;
      _bwYear.RunWorkerCompleted += bwYear_RunWorkerCompleted;
    }

    private void bwYear_DoWork(object sender, DoWorkEventArgs e)
    {
      // Runs on the worker thread. An exception thrown here reaches the completion handler as
      // e.Error.
      e.Result = _wsClient.GetYears();
    }

    private void bwYear_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // Unfreezes before any commit, so that the FreezeUI call inside CommitYear records the
      // restored states.
      UnfreezeUI();
      if (!e.Cancelled && e.Error == null && e.Result != null)
      {
        List<string> years = ((string[])e.Result).ToList();
        cmboYear.DataSource = years;
        // The year match is an exact, case-sensitive Contains, unlike the later levels, which
        // ignore case. It commits with clearMake false because nothing below year has been loaded
        // yet.
        if (!string.IsNullOrEmpty(_aswVehicle.Year) && years.Contains(_aswVehicle.Year))
        {
          cmboYear.SelectedItem = _aswVehicle.Year;
          CommitYear(false);
        }
        else
        {
          cmboYear.Enabled = true;
          cmboYear.Focus();
          cmboYear.DroppedDown = true;
        }        
      }
      else if (e.Error != null)
      {
        CenteredMessageBox.Show(this, e.Error.Message, "Year lookup error");
      }
    }

    private void cmboYear_SelectionChangeCommitted(object sender, EventArgs e)
    {
      CommitYear(true);
    }

    /// <summary>
    /// clearMake is true only for a user pick, which empties make and everything below it. If a
    /// make lookup is already running, no second one is started.
    /// </summary>
    private void CommitYear(bool clearMake)
    {
      _selectedVehicle.Year = cmboYear.SelectedItem.ToString();

      if (clearMake)
      {
        ClearMake();
      }

      if (!_bwMake.IsBusy)
      {
        FreezeUI();
        _bwMake.RunWorkerAsync();
      }
    }

    #endregion // YEAR

    #region MAKE

    private void InitMakeHandling()
    {
      _bwMake = new BackgroundWorker();
      _bwMake.DoWork += bwMake_DoWork;
      _bwMake.RunWorkerCompleted += bwMake_RunWorkerCompleted;
    }

    private void bwMake_DoWork(object sender, DoWorkEventArgs e)
    {
      // Reads Year on the worker thread, so CommitYear sets it before calling RunWorkerAsync.
      e.Result = _wsClient.GetMakes(_selectedVehicle.Year);
    }

    private void bwMake_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      UnfreezeUI();
      if (!e.Cancelled && e.Error == null && e.Result != null)
      {
        var makes = (List<Make>)e.Result;
        cmboMake.DataSource = makes;
        cmboMake.DisplayMember = "Description";

        // Matches Description ignoring case, and FindIndex repeats the comparison to find the
        // position. For example, known make "ford" against [Acura, BMW, Ford] gives index 2. With
        // duplicate matches, the first one wins.
        if (_aswVehicle.Make != null && !string.IsNullOrEmpty(_aswVehicle.Make) && makes.Select(m => m.Description).Contains(_aswVehicle.Make, StringComparer.OrdinalIgnoreCase))
        {
          cmboMake.SelectedIndex = makes.Select(m => m.Description).ToList().FindIndex(m => m.Equals(_aswVehicle.Make, StringComparison.OrdinalIgnoreCase));
          CommitMake();
        }
        else
        {
          cmboMake.Enabled = true;
          cmboMake.Focus();
          // With no match, several makes open the dropdown, exactly one is selected and committed
          // automatically, and an empty list leaves an enabled, empty box.
          if (makes.Count > 1)
          {
            cmboMake.DroppedDown = true;
          }
          else if (makes.Count == 1)
          {
            cmboMake.SelectedIndex = 0;
            CommitMake();
          }
        }
      }
      else if (e.Error != null)
      {
        CenteredMessageBox.Show(this, e.Error.Message, "Make lookup error");
      }
    }

    private void cmboMake_SelectionChangeCommitted(object sender, EventArgs e)
    {
      CommitMake();
    }

    /// <summary>
    /// A new make always clears the model level and below, because those values depend on make.
    /// </summary>
    private void CommitMake()
    {
      _selectedVehicle.Make = (Make)cmboMake.SelectedItem;

      ClearModel();

      if (!_bwModel.IsBusy)
      {
        FreezeUI();
        _bwModel.RunWorkerAsync();
      }
    }

    /// <summary>
    /// The clear calls cascade (ClearModel, ClearSubModel, ClearEngine), so one call empties the
    /// whole chain below this level.
    /// </summary>
    private void ClearMake()
    {
      _selectedVehicle.Make = null;

      ClearModel();

      cmboMake.DataSource = null;
      cmboMake.Enabled = false;
    }

    #endregion // MAKE

    #region MODEL

    private void InitModelHandling()
    {
      _bwModel = new BackgroundWorker();
      _bwModel.DoWork += bwModel_DoWork;
      _bwModel.RunWorkerCompleted += bwModel_RunWorkerCompleted;
    }

    private void bwModel_DoWork(object sender, DoWorkEventArgs e)
    {
      // Needs Make set; CommitMake assigns it before starting this worker.
      e.Result = _wsClient.GetModels(_selectedVehicle.Year, _selectedVehicle.Make.Id);
    }

    private void bwModel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      UnfreezeUI();
      if (!e.Cancelled && e.Error == null && e.Result != null)
      {
        var models = (List<Model>)e.Result;
        cmboModel.DataSource = models;
        cmboModel.DisplayMember = "Description";
        if (_aswVehicle.Model != null && !string.IsNullOrEmpty(_aswVehicle.Model) && models.Select(m => m.Description).Contains(_aswVehicle.Model, StringComparer.OrdinalIgnoreCase))
        {
          cmboModel.SelectedIndex = models.Select(m => m.Description).ToList().FindIndex(m => m.Equals(_aswVehicle.Model, StringComparison.OrdinalIgnoreCase));
          CommitModel();
        }
        else
        {
          cmboModel.Enabled = true;
          cmboModel.Focus();
          if (models.Count > 1)
          {
            cmboModel.DroppedDown = true;
          }
          else if (models.Count == 1)
          {
            cmboModel.SelectedIndex = 0;
            CommitModel();
          }
        }
      }
      else if (e.Error != null)
      {
        CenteredMessageBox.Show(this, e.Error.Message, "Model lookup error");
      }
    }

    private void ClearModel()
    {
      _selectedVehicle.Model = null;

      ClearSubModel();

      cmboModel.DataSource = null;
      cmboModel.Enabled = false;
    }

    private void cmboModel_SelectionChangeCommitted(object sender, EventArgs e)
    {
      CommitModel();
    }

    /// <summary>
    /// Sub-models need no worker, because they come from the selected Model object itself.
    /// UpdateSubModelCmbo may already commit a sub-model and start the engine lookup before
    /// BaseVehicleId is assigned below.
    /// </summary>
    private void CommitModel()
    {
      _selectedVehicle.Model = (Model)cmboModel.SelectedItem;

      ClearSubModel();

      UpdateSubModelCmbo();

      // This lookup runs synchronously on the UI thread, so the form blocks until the service
      // answers.
      string baseVehicleId = _wsClient.GetBaseVehicleId(_selectedVehicle.Year, _selectedVehicle.Make.Id, _selectedVehicle.Model.Id);
      _selectedVehicle.BaseVehicleId = baseVehicleId;
    }

    private void UpdateSubModelCmbo()
    {
      // Reads the sub-models from the Model object bound in cmboModel, which is the same object
      // just stored as _selectedVehicle.Model.
      List<SubModel> subModels = ((Model)cmboModel.SelectedItem).SubModels.ToList();
      cmboSubModel.DataSource = subModels;
      cmboSubModel.DisplayMember = "Description";
      if (_aswVehicle.SubModel != null && !string.IsNullOrEmpty(_aswVehicle.SubModel) && subModels.Select(m => m.Description).Contains(_aswVehicle.SubModel, StringComparer.OrdinalIgnoreCase))
      {
        cmboSubModel.SelectedIndex = subModels.Select(m => m.Description).ToList().FindIndex(m => m.Equals(_aswVehicle.SubModel, StringComparison.OrdinalIgnoreCase));
        CommitSubModel();
      }
      else
      {
        cmboSubModel.Enabled = true;
        cmboSubModel.Focus();
        if (subModels.Count > 1)
        {
          cmboSubModel.DroppedDown = true;
        }
        else if (subModels.Count == 1)
        {
          cmboSubModel.SelectedIndex = 0;
          CommitSubModel();
        }
      }
    }

    #endregion // MODEL

    #region SUB MODEL

    /// <summary>
    /// Leaves the sub-model stored on the Model untouched; the next CommitSubModel overwrites it.
    /// </summary>
    private void ClearSubModel()
    {
      ClearEngine();

      cmboSubModel.DataSource = null;
      cmboSubModel.Enabled = false;
    }

    private void cmboSubModel_SelectionChangeCommitted(object sender, EventArgs e)
    {
      CommitSubModel();
    }

    private void CommitSubModel()
    {
      // The choice is stored on the Model object, and the engine and country lookups read it back
      // through GetSelectedSubModel.
      _selectedVehicle.Model.SetSelectedSubModel((SubModel)cmboSubModel.SelectedItem);

      ClearEngine();

      if (!_bwEngine.IsBusy)
      {
        FreezeUI();
        _bwEngine.RunWorkerAsync();
      }
    }

    #endregion // SUB MODEL

    #region ENGINE

    private void InitEngineHandling()
    {
      _bwEngine = new BackgroundWorker();
      _bwEngine.DoWork += bwEngine_DoWork;
      _bwEngine.RunWorkerCompleted += bwEngine_RunWorkerCompleted;
    }

    private void bwEngine_DoWork(object sender, DoWorkEventArgs e)
    {
      e.Result = _wsClient.GetEngines(_selectedVehicle.Year, _selectedVehicle.Make.Id, _selectedVehicle.Model.Id, _selectedVehicle.Model.GetSelectedSubModel().Id);
    }

    private void bwEngine_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // The engine box is enabled and focused before the result is checked, so it stays enabled
      // even after an error.
      UnfreezeUI();
      cmboEngine.Enabled = true;
      cmboEngine.Focus();
      if (!e.Cancelled && e.Error == null && e.Result != null)
      {
        var engines = (List<Engine>)e.Result;
        cmboEngine.DataSource = engines;
        cmboEngine.DisplayMember = "Description";
        // A case-insensitive match selects the engine and commits it, as a user's choice is.
        if (_aswVehicle.Engine != null && !string.IsNullOrEmpty(_aswVehicle.Engine) && engines.Select(en => en.Description).Contains(_aswVehicle.Engine, StringComparer.OrdinalIgnoreCase))
        {
          cmboEngine.SelectedIndex = engines.Select(m => m.Description).ToList().FindIndex(en => en.Equals(_aswVehicle.Engine, StringComparison.OrdinalIgnoreCase));
          CommitEngine();
        }
        else if (engines.Count > 1)
        {
          // Several engines with no match open the dropdown; exactly one engine is committed at
          // once; an empty list leaves the box enabled and empty.
          cmboEngine.DroppedDown = true;
        }
        else if (engines.Count == 1)
        {
          cmboEngine.SelectedIndex = 0;
          CommitEngine();
        }
      }
      else if (e.Error != null)
      {
        CenteredMessageBox.Show(this, e.Error.Message, "Engine lookup error");
      }
    }

    private void ClearEngine()
    {
      _selectedVehicle.Engine = null;

      cmboEngine.DataSource = null;
      cmboEngine.Enabled = false;

      cmboCountry.DataSource = null;
      cmboCountry.Enabled = cmboCountry.Visible = false;
    }

    private void cmboEngine_SelectionChangeCommitted(object sender, EventArgs e)
    {
      CommitEngine();
    }

    private void CommitEngine()
    {
      // Stores the engine, then resolves the country synchronously.
      _selectedVehicle.Engine = (Engine)cmboEngine.SelectedItem;

      SetCountryID();
    }
    #endregion // ENGINE

    private void SetCountryID()
    {
      // Uses every selected id, so Make, Model, the selected sub-model and Engine must all be set.
      List<Country> countries = _wsClient.GetCountries(_selectedVehicle.Year,
        _selectedVehicle.Make.Id, _selectedVehicle.Model.Id, _selectedVehicle.Model.GetSelectedSubModel().Id, _selectedVehicle.Engine.Id);

      AssignCountryIdFromList(countries);
    }

    private void AssignCountryIdFromList(List<Country> countries)
    {
      // occasionally, GetCountries returns multiple occurences of same country
      //  in this case we can safely assume no choice exists
      List<IGrouping<string, Country>> grpCountries = countries.GroupBy(c => c.Id).ToList();
      // Grouping by Id collapses repeats. For example, [US, US] gives one group and countries[0]
      // is assigned. [US, CA, US] gives two groups and the box lists US, CA. An empty list gives
      // zero groups and shows an empty box.
      int grpCount = grpCountries.Count();

      if (grpCount == 1)
      {
        _selectedVehicle.Country = countries[0];
      }
      else
      {
        // The country box is hidden and disabled by default and appears only when more than one
        // distinct country remains.
        cmboCountry.Enabled = true;
        cmboCountry.Visible = true;

        // Takes the first country of each group, in order of first appearance, as the entry to
        // show.
        List<Country> uniqueGrpCountries = grpCountries.Select(g => g.First()).ToList();
        cmboCountry.DisplayMember = "Description";
        cmboCountry.DataSource = uniqueGrpCountries;
        cmboCountry.Focus();
        cmboCountry.DroppedDown = true;
      }
    }

    private void cmboCountry_SelectionChangeCommitted(object sender, EventArgs e)
    {
      _selectedVehicle.Country = (Country)cmboCountry.SelectedItem;
    }

    #region FREEZE / UNFREEZE

    /// <summary>
    /// Saves each box's enabled state before disabling it. The country box is not part of this
    /// freeze.
    /// </summary>
    private void FreezeUI()
    {
      this.UseWaitCursor = true;

      _yearUnfreezeVal = cmboYear.Enabled;
      cmboYear.Enabled = false;

      _makeUnfreezeVal = cmboMake.Enabled;
      cmboMake.Enabled = false;

      _modelUnfreezeVal = cmboModel.Enabled;
      cmboModel.Enabled = false;

      _subModelUnfreezeVal = cmboSubModel.Enabled;
      cmboSubModel.Enabled = false;

      _engineUnfreezeVal = cmboEngine.Enabled;
      cmboEngine.Enabled = false;
    }

    private void UnfreezeUI()
    {
      // Restores exactly the states saved by the last FreezeUI. The Done button and country box
      // are left unchanged.
      cmboYear.Enabled = _yearUnfreezeVal;
      cmboMake.Enabled = _makeUnfreezeVal;
      cmboModel.Enabled = _modelUnfreezeVal;
      cmboSubModel.Enabled = _subModelUnfreezeVal;
      cmboEngine.Enabled = _engineUnfreezeVal;

      this.UseWaitCursor = false;
      this.Cursor = Cursors.Default;
    }

    #endregion
  }
}
