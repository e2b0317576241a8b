/*
 * Turns each host request into a background call on WSClient and reports the outcome through an
 * event carrying the caller's queryId. Every Request method, FollowLink and FollowDocumentLink
 * hands a lambda to Run, which starts a task, repeats the lambda while its innermost exception
 * message is AVE_HANDLED, and raises ExceptionThrown for any other failure. The year, make, model,
 * engine, country and vehicle requests leave their results in properties that the host reads after
 * the event, while most content requests write an HTML page under TempPath and pass its path.
 * SetSettings has to come first, because requests use the WSClient and settings it creates.
 * Requests that name a vehicle record it for RequestDocumentsViaDetail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.Xsl;
using mellarel.Docs;
using mellarel.HtmlOut;
using mellarel.WS;
using log4net;

namespace mellarel
{
    /// <summary>
    /// Dispatch-only, so late-bound COM hosts can sink it; MellarelClient exposes its events of the
    /// same names under this interface through ComSourceInterfaces.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("0FA22310-6DB3-46DD-B4AD-3F54E6DC8274")]
    public interface IMellarelClientEvents
    {
        void VehicleImageReturned(string imageFilename, int queryId);

        void VehiclesRequestReturned(int queryId);

        void TaxonomiesReturned(string outFilename, int queryId);

        void MaintenanceSchedulesNavigationReturned(string outFilename, int queryId);

        void MaintenanceSchedulesLookupReturned(string outFilename, int queryId);

        void DocumentsViaDetailReturned(string outFilenames, string detailTitle, int queryId);

        void DTCReferenceSetReturned(string outFilenames, string fileTitles, int queryId);

        void FollowLinkReturned(string outFilename, bool isFile, int queryId);

        void FollowDocumentLinkReturned(string documentName, string outFilename, int queryId);

        void SummariesReturned(string outFilename, int queryId);

        void RecallsReturned(string outFilename, int recallCount, int queryId);

        void DetailsReturned(string outFilename, int queryId);
        
        void YearsReturned(int queryId);

        void MakesReturned(int queryId);

        void ModelsReturned(int queryId);

        void EnginesReturned(int queryId);

        void CountriesReturned(int queryId);

        void ExceptionThrown(string exceptionText, int queryId);

        void TestReturned(bool success, string failureText, int queryId);

        void VectorImagesReturned(string outFilenames, string fileTitles, int queryId, int summaryQueryId);

        void AutoNavRequestReturned(bool success, string criteriaUsed, int queryId);
    }

    /// <summary>
    /// Each Request method, FollowLink and FollowDocumentLink returns at once; its result arrives
    /// later as an event of IMellarelClientEvents tagged with the same queryId.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("4B521367-74BB-4631-9775-9A4848DB0639")]
    public interface IMellarelClient
    {
        void SetSettings(Settings settings);

        void RequestVehiclesByVin(string vin, bool limitByEWT, int queryId);
        void RequestVehiclesByTerm(string term, bool limitByEWT, int queryId);
        void RequestVehiclesByPartialVehicle(MotorVehicle vehicle, bool limitByEWT, int queryId);
        void RequestAutoNavigation(string vin, string description, bool limitByEWT, int queryId);
        /// <summary>
        /// Null until a vehicle request or auto navigation completes; each such request replaces
        /// the whole array before its event fires.
        /// </summary>
        MotorVehicle[] Vehicles { get; }

        void RequestVehicleImage(MotorVehicle vehicle, int queryId);
        void FollowLink(MotorVehicle vehicle, string link, string requestedFilename, bool returnOnFinish, int queryId);
        void FollowDocumentLink(MotorVehicle vehicle, string link, string documentName, int queryId);
        void RequestSummariesRelatedTo(MotorVehicle vehicle, string applicationId, string ofType, string relatedToType, int queryId, string title);
        void RequestSummariesBySearchTerm(MotorVehicle vehicle, string ofType, string searchTerm, int queryId, string extraInfo);

        void RequestDocumentsViaDetail(string detailLink, RelatedDocsHandler docsHandler, int queryId);
        void RequestTaxonomies(MotorVehicle vehicle, string requestorType, int queryId);
        void RequestMaintenanceSchedulesNavigation(MotorVehicle vehicle, string severity, int queryId);
        void RequestMaintenanceSchedulesLookup(MotorVehicle vehicle, string lookupType, string lookupText, string severity, int queryId);
        void RequestSummaries(MotorVehicle vehicle, string systemId, string groupId, string requestorType, int queryId, string title);
        void RequestDetails(MotorVehicle vehicle, string ofType, string applicationId, string systemId, string groupId, int queryId, bool isOptionalWorkTime);
        void RequestDTCReferenceSet(MotorVehicle vehicle, string applicationId, RelatedDocsHandler docsHandler, int queryId);
        void RequestDTCSAESystemTests(MotorVehicle vehicle, string testIdCombos, RelatedDocsHandler docsHandler, int queryId);
        void RequestRecalls(MotorVehicle vehicle, int queryId);


        void RequestYears(int queryId);
        string[] Years { get; }

        void RequestMakes(MotorVehicle vehicle, int queryId);
        Make[] Makes { get; }

        void RequestModels(MotorVehicle vehicle, int queryId);
        Model[] Models { get; }

        void RequestEngines(MotorVehicle vehicle, int queryId);
        Engine[] Engines { get; }

        void RequestCountries(MotorVehicle vehicle, int queryId);
        Country[] Countries { get; }
        void RequestTest(int queryId);
        void RequestVectorImages(MotorVehicle vehicle, string applicationId, string relatedType, RelatedDocsHandler docsHandler, int queryId, int summaryQueryId);
        bool CanConnect(bool silent);
    }

    /// <summary>
    /// ClassInterfaceType.None leaves IMellarelClient as the COM interface of the class, and
    /// ComSourceInterfaces ties the public events below by name to IMellarelClientEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(IMellarelClientEvents))]
    [Guid("2E6B9F40-8C1D-4A7E-B3F5-1D0A9C6E4B28")]
    public class MellarelClient : IMellarelClient
    {
        private static readonly ILog log = Logger.GetLog(typeof(MellarelClient));

        // the exception that MotorVehicle throws once the user has clarified a minor attribute: run the request again
        private const string AVE_HANDLED = "AVE handled";

        /// <summary>
        /// Each delegate and event mirrors the method of the same name in IMellarelClientEvents;
        /// COM matches them by name and signature, so a change has to be made on both sides.
        /// </summary>
        public delegate void VehicleImageReturnedDel(string imageFilename, int queryId);
        public event VehicleImageReturnedDel VehicleImageReturned;

        public delegate void VehiclesRequestReturnedDel(int queryId);
        public event VehiclesRequestReturnedDel VehiclesRequestReturned;

        public delegate void TaxonomiesReturnedDel(string outFilename, int queryId);
        public event TaxonomiesReturnedDel TaxonomiesReturned;

        public delegate void MaintenanceSchedulesNavigationReturnedDel(string outFilename, int queryId);
        public event MaintenanceSchedulesNavigationReturnedDel MaintenanceSchedulesNavigationReturned;

        public delegate void MaintenanceSchedulesLookupReturnedDel(string outFilename, int queryId);
        public event MaintenanceSchedulesLookupReturnedDel MaintenanceSchedulesLookupReturned;

        public delegate void DocumentsViaDetailReturnedDel(string outFilenames, string detailTitle, int queryId);
        public event DocumentsViaDetailReturnedDel DocumentsViaDetailReturned;

        public delegate void DTCReferenceSetReturnedDel(string outFilenames, string fileTitles, int queryId);
        public event DTCReferenceSetReturnedDel DTCReferenceSetReturned;

        public delegate void FollowLinkReturnedDel(string outFilename, bool isFile, int queryId);
        public event FollowLinkReturnedDel FollowLinkReturned;

        public delegate void FollowDocumentLinkReturnedDel(string documentName, string outFilename, int queryId);
        public event FollowDocumentLinkReturnedDel FollowDocumentLinkReturned;

        public delegate void SummariesReturnedDel(string outFilename, int queryId);
        public event SummariesReturnedDel SummariesReturned;

        public delegate void RecallsReturnedDel(string outFilename, int recallCount, int queryId);
        public event RecallsReturnedDel RecallsReturned;

        public delegate void DetailsReturnedDel(string outFilename, int queryId);
        public event DetailsReturnedDel DetailsReturned;

        public delegate void YearsReturnedDel(int queryId);
        public event YearsReturnedDel YearsReturned;

        public delegate void MakesReturnedDel(int queryId);
        public event MakesReturnedDel MakesReturned;

        public delegate void ModelsReturnedDel(int queryId);
        public event ModelsReturnedDel ModelsReturned;

        public delegate void EnginesReturnedDel(int queryId);
        public event EnginesReturnedDel EnginesReturned;

        public delegate void CountriesReturnedDel(int queryId);
        public event CountriesReturnedDel CountriesReturned;

        public delegate void ExceptionThrownDel(string exceptionText, int queryId);
        public event ExceptionThrownDel ExceptionThrown;

        public delegate void TestReturnedDel(bool success, string failureText, int queryId);
        public event TestReturnedDel TestReturned;

        public delegate void VectorImagesReturnedDel(string outFilenames, string fileTitles, int queryId, int summaryQueryId);
        public event VectorImagesReturnedDel VectorImagesReturned;

        public delegate void AutoNavRequestReturnedDel(bool success, string criteriaUsed, int queryId);
        public event AutoNavRequestReturnedDel AutoNavRequestReturned;

        /// <summary>
        /// Both are set only by SetSettings. A request that dereferences them earlier throws inside
        /// its task, so the failure reaches the host as ExceptionThrown, while CanConnect would
        /// throw to its caller.
        /// </summary>
        private Settings _settings;
        private WSClient _wsClient;

        // the vehicle of the last request, for the requests that name none
        private MotorVehicle _lastVehicle;

        /// <summary>
        /// Written on the task thread just before the matching event; each request replaces the
        /// array, so a host that reads it before the event gets the previous result.
        /// </summary>
        public MotorVehicle[] Vehicles { get; private set; }
        public string[] Years { get; private set; }
        public Make[] Makes { get; private set; }
        public Model[] Models { get; private set; }
        public Engine[] Engines { get; private set; }
        public Country[] Countries { get; private set; }

        internal WSClient WSClient { get { return _wsClient; } }

        /// <summary>
        /// Builds a new WSClient on each call; requests read the field when their task runs, so
        /// even one queued just before this call uses the new client.
        /// </summary>
        public void SetSettings(Settings settings)
        {
            _settings = settings;
            _wsClient = new WSClient(settings);
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and returns the answer directly, unlike the
        /// request methods.
        /// </summary>
        public bool CanConnect(bool silent)
        {
            return _wsClient.CanConnect(silent);
        }

        /// <summary>
        /// Probes the service with a years query and discards the years. Its own catch turns any
        /// failure, AVE_HANDLED included, into TestReturned with the innermost message, so Run
        /// neither retries nor raises ExceptionThrown.
        /// </summary>
        public void RequestTest(int queryId)
        {
            Run(queryId, () =>
            {
                try
                {
                    _wsClient.GetYears();
                    TestReturned?.Invoke(true, "", queryId);
                }
                catch (Exception ex)
                {
                    TestReturned?.Invoke(false, ex.GetInnerMostException().Message, queryId);
                }
            });
        }

        #region Vehicle selection

        public void RequestYears(int queryId)
        {
            Run(queryId, () => { Years = _wsClient.GetYears(); YearsReturned?.Invoke(queryId); });
        }

        /// <summary>
        /// The selection requests need the vehicle filled in so far: makes by year, models by year
        /// and make id, and engines and countries also by submodel and engine ids. A null Make,
        /// Model, SubModel or Engine throws in the task and comes back as ExceptionThrown.
        /// </summary>
        public void RequestMakes(MotorVehicle vehicle, int queryId)
        {
            Run(queryId, () => { Makes = _wsClient.GetMakes(vehicle.Year).ToArray(); MakesReturned?.Invoke(queryId); });
        }

        public void RequestModels(MotorVehicle vehicle, int queryId)
        {
            Run(queryId, () => { Models = _wsClient.GetModels(vehicle.Year, vehicle.Make.Id).ToArray(); ModelsReturned?.Invoke(queryId); });
        }

        public void RequestEngines(MotorVehicle vehicle, int queryId)
        {
            Run(queryId, () =>
            {
                Engines = _wsClient.GetEngines(vehicle.Year, vehicle.Make.Id, vehicle.Model.Id, vehicle.SubModel.Id).ToArray();
                EnginesReturned?.Invoke(queryId);
            });
        }

        /// <summary>
        /// The countries of the vehicle's engine and submodel; where there are several, the user picks the vehicle's
        /// </summary>
        public void RequestCountries(MotorVehicle vehicle, int queryId)
        {
            Run(queryId, () =>
            {
                // Duplicate ids are dropped, keeping the first: ids A, A, B give two countries, so
                // the form is shown, while A, A gives one country and no form.
                List<Country> countries = _wsClient.GetCountries(vehicle.Year, vehicle.Make.Id, vehicle.Model.Id, vehicle.SubModel.Id, vehicle.Engine.Id)
                    .GroupBy(c => c.Id).Select(g => g.First()).ToList();
                if (countries.Count > 1)
                {
                    // The modal form runs on the task's thread and blocks it until closed; a
                    // negative SelectedIndex falls back to the first country, e.g. -1 gives
                    // countries[0].
                    using (var form = new CountrySelectionForm(countries))
                    {
                        form.ShowDialog();
                        vehicle.Country = countries[Math.Max(form.SelectedIndex, 0)];
                    }
                }
                else if (countries.Count == 1)
                {
                    vehicle.Country = countries[0];
                }
                // With no countries, vehicle.Country keeps its earlier value and Countries becomes
                // empty.
                Countries = countries.ToArray();
                CountriesReturned?.Invoke(queryId);
            });
        }

        public void RequestVehiclesByVin(string vin, bool limitByEWT, int queryId)
        {
            Run(queryId, () => { Vehicles = _wsClient.GetVehiclesByVin(vin, limitByEWT); VehiclesRequestReturned?.Invoke(queryId); });
        }

        public void RequestVehiclesByTerm(string term, bool limitByEWT, int queryId)
        {
            Run(queryId, () => { Vehicles = _wsClient.GetVehiclesByTerm(term, limitByEWT); VehiclesRequestReturned?.Invoke(queryId); });
        }

        /// <summary>
        /// The user completes the vehicle of which the year and the texts are known
        /// </summary>
        public void RequestVehiclesByPartialVehicle(MotorVehicle vehicle, bool limitByEWT, int queryId)
        {
            Run(queryId, () =>
            {
                // Make, model and engine are sent as InitialDesc when it is not null, else as
                // Description; the submodel always goes by Description, and any missing part is
                // sent as an empty string.
                var aswVehicle = new AswVehicle
                {
                    Year = vehicle.Year,
                    Make = vehicle.Make == null ? "" : vehicle.Make.InitialDesc ?? vehicle.Make.Description,
                    Model = vehicle.Model == null ? "" : vehicle.Model.InitialDesc ?? vehicle.Model.Description,
                    SubModel = vehicle.SubModel == null ? "" : vehicle.SubModel.Description,
                    Engine = vehicle.Engine == null ? "" : vehicle.Engine.InitialDesc ?? vehicle.Engine.Description,
                    Vin = vehicle.Vin
                };
                // The form fills selected itself. If selected then fails IsValid, Vehicles becomes
                // empty and the host still gets VehiclesRequestReturned.
                var selected = new MotorVehicle();
                using (var form = new YMMSESelectionForm(_wsClient, aswVehicle, selected))
                {
                    form.ShowDialog();
                }
                // The input's VIN is put on the chosen vehicle afterwards, whatever the form set.
                selected.Vin = vehicle.Vin;
                Vehicles = selected.IsValid() ? new[] { selected } : new MotorVehicle[0];
                VehiclesRequestReturned?.Invoke(queryId);
            });
        }

        /// <summary>
        /// The vehicles of the VIN or the description; where several of one year and make remain, the user picks one
        /// </summary>
        public void RequestAutoNavigation(string vin, string description, bool limitByEWT, int queryId)
        {
            Run(queryId, () =>
            {
                bool success;
                string criteriaUsed;
                MotorVehicle[] vehicles = new VehicleMgr(_wsClient).AutoNavigate(vin, description, limitByEWT, out success, out criteriaUsed);
                // The form appears only for two or more vehicles that all share the first one's
                // year and make id. For example, three vehicles of one year and make id give a
                // choice of three, but one of a different make among them skips the form and all
                // go back. A negative SelectedIndex keeps the first vehicle.
                if (vehicles.Length > 1 && vehicles.All(v => v.Year == vehicles[0].Year && v.Make.Id == vehicles[0].Make.Id))
                {
                    using (var form = new FinalizeVehicleForm(vehicles.ToList()))
                    {
                        form.ShowDialog();
                        vehicles = new[] { vehicles[Math.Max(form.SelectedIndex, 0)] };
                    }
                }
                Vehicles = vehicles;
                // success and criteriaUsed are those that AutoNavigate returned, even when the
                // form narrowed the list to one.
                AutoNavRequestReturned?.Invoke(success, criteriaUsed, queryId);
            });
        }

        public void RequestVehicleImage(MotorVehicle vehicle, int queryId)
        {
            // The image filename from WSClient is passed straight through; this Run overload also
            // records vehicle as the last vehicle.
            Run(queryId, vehicle, () => VehicleImageReturned?.Invoke(_wsClient.GetVehicleImage(vehicle), queryId));
        }

        #endregion

        #region Content

        public void RequestTaxonomies(MotorVehicle vehicle, string requestorType, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                // The page is written by Taxonomies.xslt, with the vehicle's base id and
                // description as parameters.
                string outFilename = WriteTransform(_wsClient.GetTaxonomiesForVehicle(vehicle, requestorType), "Taxonomies.xslt", vehicle);
                TaxonomiesReturned?.Invoke(outFilename, queryId);
            });
        }

        /// <summary>
        /// The mileage intervals and the indicators of the maintenance schedules
        /// </summary>
        public void RequestMaintenanceSchedulesNavigation(MotorVehicle vehicle, string severity, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                string intervals = _wsClient.GetMaintenanceScheduleIntervalSummaries(vehicle, WSClient.MILEAGE_INTERVAL_LOOKUP, severity);
                string indicators = _wsClient.GetMaintenanceScheduleIndicatorSummaries(vehicle, severity);
                // Both responses go under one root element; StripPrefix removes
                // WSClient.XML_PREFIX from the start of each, so that the wrapper is the only
                // thing that opens the combined document.
                string xml = "<MaintenanceSchedules>" + StripPrefix(intervals) + StripPrefix(indicators) + "</MaintenanceSchedules>";
                MaintenanceSchedulesNavigationReturned?.Invoke(WriteTransform(xml, "MaintenanceSchedulesNavigation.xslt", vehicle), queryId);
            });
        }

        public void RequestMaintenanceSchedulesLookup(MotorVehicle vehicle, string lookupType, string lookupText, string severity, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                string details = _wsClient.DoMaintenanceSchedulesLookup(vehicle, lookupType, lookupText, severity);
                // This page is written into the stream by MaintenanceSchedulesGenerator from the
                // raw lookup response and the lookup arguments, not by an XSLT.
                string outFilename = WritePage("MaintenanceSchedules", fs =>
                    new MaintenanceSchedulesGenerator(_wsClient, _settings.XsltPath, vehicle.Description).ProcessDetails(vehicle, lookupType, lookupText, severity, fs, details));
                MaintenanceSchedulesLookupReturned?.Invoke(outFilename, queryId);
            });
        }

        /// <summary>
        /// The summaries are routed by requestorType here but by ofType in
        /// RequestSummariesRelatedTo. WriteSummaries gives Specifications, ComponentLocations and
        /// Fluids their own generators and sends any other type through Summaries.xslt.
        /// </summary>
        public void RequestSummaries(MotorVehicle vehicle, string systemId, string groupId, string requestorType, int queryId, string title)
        {
            Run(queryId, vehicle, () => WriteSummaries(vehicle, requestorType, _wsClient.GetSummaries(vehicle, systemId, groupId, requestorType), title, queryId));
        }

        public void RequestSummariesRelatedTo(MotorVehicle vehicle, string applicationId, string ofType, string relatedToType, int queryId, string title)
        {
            Run(queryId, vehicle, () => WriteSummaries(vehicle, ofType, _wsClient.GetSummariesRelatedTo(vehicle, applicationId, ofType, relatedToType), title, queryId));
        }

        public void RequestSummariesBySearchTerm(MotorVehicle vehicle, string ofType, string searchTerm, int queryId, string extraInfo)
        {
            Run(queryId, vehicle, () =>
            {
                string summaries = _wsClient.GetSummariesBySearchTerm(vehicle, ofType, searchTerm);
                // The type string must match exactly. Maintenance schedules use their generator
                // with the search term, and any other type goes to WriteSummaries with extraInfo
                // as its title.
                if (ofType == "MaintenanceSchedules")
                {
                    string outFilename = WritePage(ofType, fs =>
                        new MaintenanceSchedulesGenerator(_wsClient, _settings.XsltPath, vehicle.Description).ProcessSummaries(vehicle, fs, summaries, searchTerm));
                    SummariesReturned?.Invoke(outFilename, queryId);
                }
                else
                {
                    WriteSummaries(vehicle, ofType, summaries, extraInfo, queryId);
                }
            });
        }

        /// <summary>
        /// Estimated work times with their labor, parts and fluids; other types through an XSLT
        /// </summary>
        public void RequestDetails(MotorVehicle vehicle, string ofType, string applicationId, string systemId, string groupId, int queryId, bool isOptionalWorkTime)
        {
            Run(queryId, vehicle, () =>
            {
                string details = _wsClient.GetDetails(vehicle, applicationId, ofType);
                string outFilename;
                // For estimated work times, a new EstimatingGenerator writes into one table for
                // each EstimatedWorkTimeApp element at any depth, between the page start and end;
                // a response without one gives an empty table. Other types go through
                // Details.xslt.
                if (ofType == "EstimatedWorkTimes")
                {
                    outFilename = WritePage(ofType, fs =>
                    {
                        fs.Append(HtmlGenerator.GetHtmlStart("Estimating") + "<table class='estimating'>");
                        foreach (XElement xApp in XDocument.Parse(details).Descendants("EstimatedWorkTimeApp"))
                            new EstimatingGenerator(_wsClient, _settings.XsltPath, vehicle.Description).GetWriteEstimatingDetail(vehicle, applicationId, systemId, groupId, isOptionalWorkTime, fs, xApp);
                        fs.Append("</table>" + HtmlGenerator.GetHtmlEnd());
                    });
                }
                else
                {
                    outFilename = WriteTransform(details, "Details.xslt", vehicle);
                }
                DetailsReturned?.Invoke(outFilename, queryId);
            });
        }

        public void RequestRecalls(MotorVehicle vehicle, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                string summaries = _wsClient.GetSummariesBySearchTerm(vehicle, "Recalls", "");
                // The count and the page come from the same response, which is fetched with an
                // empty search term; the count covers every RecallApplicationSummary at any depth,
                // e.g. three such elements give recallCount 3.
                int recallCount = XDocument.Parse(summaries).Descendants("RecallApplicationSummary").Count();
                RecallsReturned?.Invoke(WriteTransform(summaries, "Summaries.xslt", vehicle), recallCount, queryId);
            });
        }

        #endregion

        #region Documents

        /// <summary>
        /// The documents of a detail (the link that ComponentLocatorGenerator writes), for the vehicle of the last request
        /// </summary>
        public void RequestDocumentsViaDetail(string detailLink, RelatedDocsHandler docsHandler, int queryId)
        {
            // Read on the caller's thread before the task starts, so a later request that sets
            // _lastVehicle cannot change it. This Run overload leaves _lastVehicle as it is, and
            // with no earlier vehicle request the vehicle is null.
            MotorVehicle vehicle = _lastVehicle;
            Run(queryId, () =>
            {
                // -1 is the index that FollowLink below passes for a link without Documents/Of/,
                // and there the result is used as XML rather than as a file path.
                XDocument detail = XDocument.Parse(_wsClient.FollowLink(vehicle, detailLink, -1));
                // The first DisplayName and ApplicationID at any depth are used, each becoming an
                // empty string when absent.
                string detailTitle = detail.Descendants("DisplayName").Select(d => d.Value).FirstOrDefault() ?? "";
                string applicationId = detail.Descendants("ApplicationID").Select(d => d.Value).FirstOrDefault() ?? "";
                int counter = 0;
                var infos = new List<MellarelFileInfo>();
                foreach (XElement doc in detail.Descendants("ContentDocument"))
                {
                    // Each ContentDocument needs Links/Link/Href and Caption; a missing element
                    // throws and fails the whole request through ExceptionThrown.
                    string link = doc.Element("Links").Element("Link").Element("Href").Value;
                    string caption = doc.Element("Caption").Value;
                    // Wiring diagram links get a running counter, and other documents do not
                    // advance it. For documents A (diagram), B (other) and C (diagram), A gets 0
                    // and C gets 1.
                    if (link.Contains("/WiringDiagrams/"))
                        infos.Add(new WiringDiagramInfo(link, _settings.TempPath, detailTitle, caption, "", applicationId, Path.GetFileNameWithoutExtension(link), counter++));
                    else
                        infos.Add(new MellarelFileInfo(link, _settings.TempPath, caption));
                }
                string names, titles;
                // DownloadFiles fetches every info and hands back names and titles. docsHandler
                // receives the infos after that and before the event, so event handlers can use
                // it.
                _wsClient.DownloadFiles(infos, out names, out titles);
                docsHandler.SetDocs(infos);
                DocumentsViaDetailReturned?.Invoke(names, detailTitle, queryId);
            });
        }

        public void RequestDTCReferenceSet(MotorVehicle vehicle, string applicationId, RelatedDocsHandler docsHandler, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                XDocument details = XDocument.Parse(_wsClient.GetDetails(vehicle, applicationId, "DiagnosticTroubleCodes"));
                // Each DiagnosticTroubleCodeApp yields a ReferenceSet, whose FileInfos are
                // flattened into one list in document order.
                var infos = details.Descendants("DiagnosticTroubleCodeApp").SelectMany(app => new ReferenceSet(app, _settings.TempPath).FileInfos).ToList();
                string names, titles;
                _wsClient.DownloadFiles(infos, out names, out titles);
                docsHandler.SetDocs(infos);
                DTCReferenceSetReturned?.Invoke(names, titles, queryId);
            });
        }

        /// <summary>
        /// The supporting tests of each SAE subject|system pair (pairs separated by commas)
        /// </summary>
        public void RequestDTCSAESystemTests(MotorVehicle vehicle, string testIdCombos, RelatedDocsHandler docsHandler, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                var generator = new SAESupportingDTCTestsGenerator();
                string outFilename = WritePage("SAESystemTests", fs =>
                {
                    fs.Append(HtmlGenerator.GetHtmlStart("Related Tests"));
                    generator.WriteStart(fs);
                    bool any = false;
                    // The combos are split on commas or semicolons, with empty parts dropped, and
                    // then each part on '|': 'A|B;C|D' makes two lookups, (A, B) and (C, D). A
                    // part without '|' throws at ids[1] and fails the request.
                    foreach (string combo in testIdCombos.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] ids = combo.Split('|');
                        XDocument tests = XDocument.Parse(_wsClient.GetSAESupportingTests(vehicle, ids[0], ids[1]));
                        foreach (XElement app in tests.Descendants("DiagnosticTroubleCodeApp"))
                        {
                            // Only each set's Title and ApplicationId are used, written as a link
                            // on the page.
                            var refSet = new ReferenceSet(app, _settings.TempPath);
                            generator.WriteRefSetLink(fs, refSet.Title, refSet.ApplicationId);
                            any = true;
                        }
                    }
                    // With no DiagnosticTroubleCodeApp in any response, the generator writes its
                    // empty note instead.
                    if (!any)
                        generator.WriteEmpty(fs);
                    generator.WriteEnd(fs);
                    fs.Append(HtmlGenerator.GetHtmlEnd(false));
                });
                // This page is reported through DetailsReturned, since this request has no event
                // of its own.
                DetailsReturned?.Invoke(outFilename, queryId);
            });
        }

        /// <summary>
        /// The part vector illustrations of an application: SVG to PNG, with their part lists
        /// </summary>
        public void RequestVectorImages(MotorVehicle vehicle, string applicationId, string relatedType, RelatedDocsHandler docsHandler, int queryId, int summaryQueryId)
        {
            Run(queryId, vehicle, () =>
            {
                string requestParams;
                XDocument summaries = XDocument.Parse(_wsClient.GetVectorImageSummaries(vehicle, applicationId, relatedType, out requestParams));
                int counter = 0;
                // counter++ inside Select numbers the infos 0, 1, 2 and so on in document order;
                // ToList runs the Select once here, so the numbers are fixed before the parallel
                // downloads.
                var infos = summaries.Descendants("PartVectorIllustrationApplicationSummary")
                    .Select(s => new VectorImageInfo(s, _settings.TempPath, vehicle.BaseVehicleId, applicationId, relatedType, counter++)).ToList();
                // Infos download concurrently, each fetching its image and then its details in
                // order. Parallel.ForEach returns only after all finish, and a failure arrives as
                // an AggregateException whose innermost exception Run reports.
                Parallel.ForEach(infos, info => { info.DownloadVectorImage(_wsClient); info.DownloadVectorImageDetails(_wsClient); });
                docsHandler.SetDocs(infos);
                // Filenames and titles are joined with '|' in the same order, so the host pairs
                // them by position.
                VectorImagesReturned?.Invoke(string.Join("|", infos.Select(i => i.DisplayFilename)), string.Join("|", infos.Select(i => i.Title)), queryId, summaryQueryId);
            });
        }

        /// <summary>
        /// A link of documents downloads the file; any other link's XML goes through an XSLT into requestedFilename
        /// </summary>
        public void FollowLink(MotorVehicle vehicle, string link, string requestedFilename, bool returnOnFinish, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                // An index of 0 or more marks a document link: the index goes to WSClient, whose
                // return value replaces requestedFilename as the reported name, and isFile is then
                // true. Otherwise requestedFilename is overwritten and reported.
                int index = link.IndexOf("Documents/Of/");
                string outFilename = requestedFilename;
                if (index >= 0)
                    outFilename = _wsClient.FollowLink(vehicle, link, index);
                else
                    XsltUtils.RunTransform(_wsClient.FollowLink(vehicle, link, -1), Path.Combine(_settings.XsltPath, "Details.xslt"), requestedFilename, vehicle);
                // With returnOnFinish false, a success raises nothing; only a failure is reported,
                // through ExceptionThrown.
                if (returnOnFinish)
                    FollowLinkReturned?.Invoke(outFilename, index >= 0, queryId);
            });
        }

        public void FollowDocumentLink(MotorVehicle vehicle, string link, string documentName, int queryId)
        {
            Run(queryId, vehicle, () =>
            {
                // The event reports the info's DisplayFilename after DownloadImage, together with
                // the document name it was given.
                var info = new MellarelFileInfo(link, _settings.TempPath, documentName);
                info.DownloadImage(_wsClient);
                FollowDocumentLinkReturned?.Invoke(documentName, info.DisplayFilename, queryId);
            });
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Sets _lastVehicle on the caller's thread before the task is queued, so
        /// RequestDocumentsViaDetail sees it as soon as this call returns.
        /// </summary>
        private void Run(int queryId, MotorVehicle vehicle, Action request)
        {
            _lastVehicle = vehicle;
            Run(queryId, request);
        }

        /// <summary>
        /// Runs the request in the background, again after a minor attribute was clarified; an exception raises ExceptionThrown
        /// </summary>
        private void Run(int queryId, Action request)
        {
            // Task.Factory.StartNew runs the request on the default scheduler, so result events
            // and any forms a request opens run on a pool thread, not on the caller's.
            Task.Factory.StartNew(() =>
            {
                // Each AVE_HANDLED failure reruns the whole request, web calls included. The
                // message must match exactly; any other exception is rethrown and faults the task.
                while (true)
                {
                    try
                    {
                        request();
                        return;
                    }
                    catch (Exception ex)
                    {
                        if (ex.GetInnerMostException().Message != AVE_HANDLED)
                            throw;
                    }
                }
            }).ContinueWith(t =>
            {
                // Runs only when the task faulted. t.Exception is its AggregateException, so the
                // innermost exception is logged with its stack trace and sent to ExceptionThrown
                // with the request's queryId.
                Exception ex = t.Exception.GetInnerMostException();
                log.Error(ex.Message + ex.StackTrace);
                ExceptionThrown?.Invoke(ex.Message, queryId);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        private void WriteSummaries(MotorVehicle vehicle, string ofType, string summaries, string title, int queryId)
        {
            string outFilename;
            // The three named types get their own generator, which writes the page and receives
            // title; any other type goes through Summaries.xslt, where title is not used.
            switch (ofType)
            {
                case "Specifications":
                    outFilename = WritePage(ofType, fs => new SpecificationGenerator(_wsClient, _settings.XsltPath, vehicle.Description).HandleSpecificationsRequest(summaries, vehicle, fs, title));
                    break;
                case "ComponentLocations":
                    outFilename = WritePage(ofType, fs => new ComponentLocatorGenerator(_wsClient, _settings.XsltPath, vehicle.Description).ProcessTabSummaries(vehicle, fs, summaries, title));
                    break;
                case "Fluids":
                    outFilename = WritePage(ofType, fs => new FluidGenerator(_wsClient, _settings.XsltPath, vehicle.Description).ProcessTabSummaries(vehicle, fs, summaries, title));
                    break;
                default:
                    outFilename = WriteTransform(summaries, "Summaries.xslt", vehicle);
                    break;
            }
            // Raised for every branch once the page is written.
            SummariesReturned?.Invoke(outFilename, queryId);
        }

        /// <summary>
        /// A new page under TempPath, written by the method
        /// </summary>
        private string WritePage(string name, Action<FileStream> write)
        {
            // The name is name, a dot, a new GUID as 32 hex digits without hyphens, and the HTML
            // extension, so repeated requests write separate pages.
            string outFilename = Path.Combine(_settings.TempPath, name + "." + Guid.NewGuid().ToString("N") + MellarelFileInfo.HTML_FILE_EXT);
            WFileUtils.StreamFileWithLock(outFilename, write, false);
            return outFilename;
        }

        private string WriteTransform(string xml, string xsltFilename, MotorVehicle vehicle)
        {
            // The page takes the stylesheet's name without its extension, e.g. Summaries.xslt
            // gives Summaries followed by a GUID; the vehicle supplies the XSLT parameters.
            return WritePage(Path.GetFileNameWithoutExtension(xsltFilename), fs => XsltUtils.RunTransform(xml, Path.Combine(_settings.XsltPath, xsltFilename), fs, vehicle));
        }

        private static string StripPrefix(string xml)
        {
            // Removes WSClient.XML_PREFIX only when the text begins with it exactly, so a response
            // with leading whitespace keeps its prefix.
            return xml.StartsWith(WSClient.XML_PREFIX) ? xml.Substring(WSClient.XML_PREFIX.Length) : xml;
        }

        #endregion
    }
}
