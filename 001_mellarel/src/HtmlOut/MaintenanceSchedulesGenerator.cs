/*
 * Builds a whole HTML page of maintenance schedule applications on top of EstimatingGenerator.
 * ProcessSummaries serves a text search: it requests the detail of each summary from the web
 * service and collects those details. The public ProcessDetails serves indicator and interval
 * lookups from a detail document it is given. Both first store lookup type, text and severity in
 * fields that GetDetailParams turns into attribute text, and both finish in the private
 * ProcessDetails, which writes the header, each app in taxonomy-name order and the closing script.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;

namespace mellarel.HtmlOut
{
    internal class MaintenanceSchedulesGenerator : EstimatingGenerator
    {
        /// <summary>
        /// Lookup type recorded for searches; it is what GetDetailParams writes as detail1 after
        /// ProcessSummaries.
        /// </summary>
        private const string LOOKUP_TYPE_SEARCH = "Search";
        /// <summary>
        /// Set at the start of each public entry point and read later by GetDetailParams; they keep
        /// the last call's values.
        /// </summary>
        private string _lookupType;
        private string _lookupText;
        private string _severity;

        public override string OfType { get { return "MaintenanceSchedules"; } }
        protected override string Title { get { return "Maintenance Schedules"; } }

        public MaintenanceSchedulesGenerator(WS.WSClient wsClient, string xsltPath, string vehicleDescription) : base(wsClient, xsltPath, vehicleDescription)
        {}

        public void ProcessSummaries(WS.MotorVehicle vehicle, FileStream fsOut, string summaries, string searchTerm)
        {
            _lookupType = LOOKUP_TYPE_SEARCH;
            _lookupText = searchTerm;
            _severity = "";

            var xSummaryDoc = XDocument.Parse(summaries);
            var xSummaryApps = xSummaryDoc.Descendants("MWSMaintenanceScheduleSummaryRs")
                .SelectMany(x => x.Element("Body").Element("Applications").Elements("MaintenanceScheduleApplicationSummary"));

            // Use this to get the right order
            var xDetailApps = new List<XElement>(xSummaryApps.Count());

            // Each summary must have its detail requested later than the actual request. Some summaries have more than 1 subapplication
            foreach (var xSummaryApp in xSummaryApps) {
                // Details are requested one at a time in summary order; the private ProcessDetails
                // later sorts them by taxonomy name before writing.
                var appId = xSummaryApp.Element("ApplicationID").Value;
                var xDetailAppString = _wsClient.GetDetails(vehicle, appId, OfType);
                var xDetailDoc = XDocument.Parse(xDetailAppString);
                // A detail response can hold several MaintenanceScheduleApp elements, so only the
                // one whose ApplicationID equals the requested id is kept; Single throws
                // InvalidOperationException if none or more than one match.
                var xDetailApp = xDetailDoc.Descendants("MWSInformationContentRs").SelectMany(x => x.Element("Body").Element(OfType).Elements("MaintenanceScheduleApp")).Single(x => x.Element("ApplicationID").Value == appId);
                xDetailApps.Add(xDetailApp);
            }

            ProcessDetails(vehicle, fsOut, xDetailApps);
        }

        public void ProcessDetails(WS.MotorVehicle vehicle, string lookupType, string lookupText, string severity, FileStream fsOut, string detailsCollection)
        {
            _lookupType = lookupType;
            _lookupText = lookupText;
            _severity = severity;

            var detailAppsDoc = XDocument.Parse(detailsCollection);

            vehicle.CheckForAmbiguousMinorAttributes(detailAppsDoc, _wsClient);

            // Indicators just have the app array unordered
            IEnumerable<XElement> xDetailApps;
            // "Indicator" takes every app under the single MaintenanceSchedules element; any other
            // lookup type is read as a timeline response and narrowed to the interval named by
            // lookupText.
            if (lookupType == "Indicator") {
                xDetailApps = detailAppsDoc.Descendants("MaintenanceSchedules").Single().Elements("MaintenanceScheduleApp");
            }
            else {
                xDetailApps = GetIntervalMaintenanceApps(lookupText, detailAppsDoc);
            }

            ProcessDetails(vehicle, fsOut, xDetailApps);
        }

        protected override void WriteScheduleData(FileStream fsOut, XElement xApp, bool writeExpanded)
        {
            var schedules = xApp.Element("Items").Elements("MaintenanceSchedule");
            var nThisApp = 0;
            // Schedules are ordered by FrequencyCode as strings, so "10" sorts before "9". Only
            // the first row, where the post-increment test still sees 0, labels its first cell
            // "Schedule"; later rows leave it blank.
            foreach (var schedule in schedules.OrderBy(s => s.Element("FrequencyCode").Value)) {
                // Hidden rows use the hiddenElement class here, not the inline display:none style
                // of the labor and fluid rows.
                WFileUtils.Append(fsOut, "<tr" + (writeExpanded ? "" : " class='hiddenElement'") + "><td");
                if (nThisApp++ == 0) {
                    WFileUtils.Append(fsOut, " class='ewtSchedule'>Schedule");
                }
                else {
                    WFileUtils.Append(fsOut, ">");
                }
                WFileUtils.Append(fsOut, "</td>");

                // The schedule text spans four columns, so with the label and notes cells each row
                // fills six columns.
                WFileUtils.Append(fsOut, "<td colspan='4'>");
                WFileUtils.Append(fsOut, schedule.GetMaintSched());
                WFileUtils.Append(fsOut, "</td>");

                WFileUtils.Append(fsOut, "<td>");
                WFileUtils.Append(fsOut, schedule.GetNotes());
                WFileUtils.Append(fsOut, "</td></tr>");
            }
        }

        /// <summary>
        /// The text opens with a quote that closes an attribute already started by the caller's
        /// markup. Example: lookup type "Indicator", text "Oil" and empty severity give "'
        /// detail1='Indicator' detail2='Oil' detail3=''".
        /// </summary>
        protected override string GetDetailParams(XElement xApp)
        {
            return "' detail1='" + SecurityElement.Escape(_lookupType) + "' detail2='" + SecurityElement.Escape(_lookupText) + "' detail3='" + SecurityElement.Escape(_severity) + "'";
        }

        private void WriteFullHeader(FileStream fsOut, string baseVehicleId, bool writeExpanded)
        {
            WFileUtils.Append(fsOut, HtmlGenerator.GetHtmlStart(Title));
            // The fullExpander cell's start tag is left open here; the text from ExpanderElInnards
            // follows its onclick attribute directly. The header has six cells, matching the six
            // columns of each schedule row.
            WFileUtils.Append(fsOut, "<body>\r\n" +
                                    "                            <div id='loadingSpinner'></div>\r\n" +
                                    "                            <div id='elementSpinner'></div>\r\n" +
                                    "                            <span id='baseVehicleIdEl' baseVehicleId='" + SecurityElement.Escape(baseVehicleId) + "' />\r\n" +
                                    "                            <table>\r\n" +
                                    "                              <thead>\r\n" +
                                    "                                <tr>\r\n" +
                                    "                                  <td width='50%' id='fullExpander'  onclick='clickedFullExpander(this)'" + ExpanderElInnards(writeExpanded) + "\r\n" +
                                    "                                  </td>\r\n" +
                                    "                                  <td width='30em'>\r\n" +
                                    "                                    <input type='checkbox' id='headerCheckbox' onclick='checkAll(this)'/>\r\n" +
                                    "                                  </td>\r\n" +
                                    "                                  <td width='120em'>\r\n" +
                                    "                                    Quantity\r\n" +
                                    "                                  </td>\r\n" +
                                    "                                  <td>\r\n" +
                                    "                                    Time / Price\r\n" +
                                    "                                  </td>\r\n" +
                                    "                                  <td width='30em'>\r\n" +
                                    "                                    Pic\r\n" +
                                    "                                  </td>\r\n" +
                                    "                                  <td>\r\n" +
                                    "                                    Notes / MFR\r\n" +
                                    "                                  </td>\r\n" +
                                    "                                </tr>\r\n" +
                                    "                              </thead>");
        }

        private void WriteFullClose(FileStream fsOut)
        {
            // Closes the table opened in WriteFullHeader and runs the page scripts after every row
            // is written.
            WFileUtils.Append(fsOut, "</table>" +
                                    "<script>loadAllSelectors();updateSelectedAppsFromFileOnLoad();</script>" +
                                    HtmlGenerator.GetHtmlEnd(false));
        }

        /// <summary>
        /// Uses the Timeline response to find only app ids associated with the specified Interval.
        /// </summary>
        private IEnumerable<XElement> GetIntervalMaintenanceApps(string lookupText, XDocument xDoc)
        {
            // A timeline response lists intervals, each naming its apps by ApplicationID, while
            // the app bodies sit separately under Body/Applications. Exactly one interval must
            // equal lookupText and each listed id must match exactly one app, or Single throws.
            // The result keeps the interval's id order: ids B, A give apps B, A.
            var xBody = xDoc.Element("MWSMaintenanceScheduleTimelineRs").Element("Body");
            var xDescendants = xBody.Element("Intervals").Elements("MaintenanceScheduleInterval").Single(x => x.Element("Interval").Value == lookupText).Element("Applications").Elements("MaintenanceScheduleApplicationSummary");
            var xAppIds = xDescendants.Select(x => x.Element("ApplicationID").Value);
            
            var xApps = new List<XElement>();
            var xResults = xBody.Element("Applications").Elements("MaintenanceScheduleApp");
            
            foreach (var appId in xAppIds) {
                var app = xResults.Single(x => x.Element("ApplicationID").Value == appId);
                xApps.Add(app);
            }

            return xApps;
        }

        private void ProcessDetails(WS.MotorVehicle vehicle, FileStream fsOut, IEnumerable<XElement> xApps)
        {
            // The page starts expanded only when the app count is at most
            // ESTIMATING_EXPAND_APP_THRESHOLD; the same flag goes to the header and every app.
            var writeExpanded = xApps.Count() <= ESTIMATING_EXPAND_APP_THRESHOLD;
            WriteFullHeader(fsOut, vehicle.BaseVehicleId, writeExpanded);
            
            foreach (var xApp in xApps.OrderBy(x => x.GetTaxonomyName(true))) {
                GetWriteEstimatingDetail(vehicle, xApp.Element("ApplicationID").Value, "", "", false, fsOut, xApp, writeExpanded);
            }
            WriteFullClose(fsOut);
        }
    }
}
