/*
 * Writes one estimating application as an HTML table body. The order is a header row with expander
 * and checkbox, then labor rows, then part and fluid rows, then any rows a subclass adds. Part and
 * fluid summaries are fetched only when the application's links advertise them; each set goes to
 * its own generator, which fetches and writes the per-application details. The system and group
 * ids are stored in fields because the header reads them through the overridable GetDetailParams.
 * Each call therefore overwrites the previous call's values.
 */
using mellarel.WS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace mellarel.HtmlOut
{
    class EstimatingGenerator : HtmlGenerator
    {
        private string _systemId;
        private string _groupId;

        public override string OfType
        {
            get { return "EstimatedWorkTimes"; }
        }

        public EstimatingGenerator(WSClient wsClient, string xsltPath, string vehicleDescription)
            : base(wsClient, xsltPath, vehicleDescription)
        {
        }

        protected virtual string Title
        {
            get
            {
                return "Estimating";
            }
        }

        protected virtual bool IsSummaryQuery
        {
            get
            {
                return false;
            }
        }

        protected int ESTIMATING_EXPAND_APP_THRESHOLD = 5;

        /// <summary>
        /// writeExpanded is passed to the header and to every row generator, setting whether this
        /// application starts open.
        /// </summary>
        public void GetWriteEstimatingDetail(MotorVehicle vehicle, string applicationId, string systemId, string groupId, bool isOptionalWorkTime, FileStream fsOut, XElement xApp, bool writeExpanded = true)
        {
            _systemId = systemId;
            _groupId = groupId;

            IEnumerable<XElement> links = xApp.Element("Links").Elements("Link");

            bool hasFluids;
            XDocument xDocFluids = GetSummaries(vehicle, links, out hasFluids, applicationId, "FluidsSummary", "Fluids");
            bool hasParts;
            XDocument xDocParts = GetSummaries(vehicle, links, out hasParts, applicationId, "PartsSummary", "Parts");
            // Only the presence of a vector-illustration link matters here; the header turns it
            // into an icon link.
            bool hasVectorImages = links.Where(x => x.Element("Rel").Value == "PartVectorIllustrationsSummary").Count() > 0;


            WFileUtils.Append(fsOut, "<tbody>");
            WriteApplicationHeader(xApp, applicationId, fsOut, hasVectorImages, isOptionalWorkTime, writeExpanded);

            LaborGenerator lGen = new LaborGenerator();
            lGen.WriteLaborRows(xApp, fsOut, OfType, applicationId, writeExpanded);

            if (hasParts)
            {
                PartGenerator pGen = new PartGenerator(_wsClient, _xsltPath, vehicle.Description);
                pGen.GetWriteDetails(vehicle, xDocParts, applicationId, fsOut, writeExpanded);
            }
                
            if (hasFluids)
            {
                FluidGenerator fGen = new FluidGenerator(_wsClient, _xsltPath, vehicle.Description);
                fGen.GetWriteDetails(vehicle, xDocFluids, applicationId, fsOut, writeExpanded);
            }

            // Subclass rows are written last, inside the same tbody, so they stay grouped with
            // this application.
            WriteScheduleData(fsOut, xApp, writeExpanded);

            WFileUtils.Append(fsOut, "</tbody>");
        }

        protected virtual void WriteScheduleData(FileStream fsOut, XElement xApp, bool writeExpanded)
        {
            //do nothing by default.
        }

        /// <summary>
        /// Starts with a quote because the header leaves the applicationName attribute open; an
        /// override must close it the same way. Example: system S1 and group G2 give ' detail1='S1'
        /// detail2='G2' detail3=''. The header then closes the tr tag.
        /// </summary>
        protected virtual string GetDetailParams(XElement xApp)
        {
            return "' detail1='" + WebUtility.HtmlEncode(_systemId) + "' detail2='" + WebUtility.HtmlEncode(_groupId) + "' detail3=''";
        }

        /// <summary>
        /// Begins by closing the caller's still-open td tag. When expanded, the down arrow shows
        /// and the right arrow carries hiddenElement; collapsed swaps them. bool.ToString gives
        /// True or False, which is lowered for the attribute.
        /// </summary>
        protected string ExpanderElInnards(bool writeExpanded)
        {
            return " expanded='" + writeExpanded.ToString().ToLower() + "'>\r\n                        <img class='expandedIndicator" + (writeExpanded ? "" : " hiddenElement") + "' style='float: right;' src='../icons/down_arrow.png'/>\r\n                        <img class='closedIndicator" + (writeExpanded ? " hiddenElement" : "") + "' style='float: right;' src='../icons/right_arrow.png'/>";
        }

        private void WriteApplicationHeader(XElement xApp, string applicationId, FileStream fsOut, bool hasVILink, bool isOptional, bool writeExpanded)
        {
            string appName = WebUtility.HtmlEncode(xApp.GetTaxonomyName(true));

            WFileUtils.Append(fsOut, "<tr class='ewtApplication");
            // OfType is virtual, so a subclass reporting MaintenanceSchedules gets the extra
            // class.
            if (OfType == "MaintenanceSchedules")
            {
                WFileUtils.Append(fsOut, " maintApplication");
            }
            if (isOptional)
            {
                WFileUtils.Append(fsOut, " optional");
            }

            WFileUtils.Append(fsOut, "' applicationId='" + WebUtility.HtmlEncode(applicationId) + "' applicationName='" + appName);
            WFileUtils.Append(fsOut, GetDetailParams(xApp));
            // The cells are: name with expander, checkbox, an empty cell spanning two columns, the
            // vector-image cell and a trailing empty cell. That makes six columns, matching the
            // six-cell item rows.
            WFileUtils.Append(fsOut, "><td class='ewtApplicationName' onclick='clickedExpander(this)'" + ExpanderElInnards(writeExpanded) + @"<span style='float: left'>" + appName + @"
                                </span>
                            </td>
                            <td>
                                <input type='checkbox' class='applicationCheckbox' onclick='checkApplication(this)'/>
                            </td>
                            <td colspan='2'></td>
                            <td>");

            if (hasVILink)
            {
                WFileUtils.Append(fsOut, GetVILink(applicationId));
            }

            WFileUtils.Append(fsOut, "</td><td></td></tr>");
        }

        /// <summary>
        /// When no link has the given Rel, this returns null and sets hasSummaries to false, so
        /// callers must test the flag before using the document.
        /// </summary>
        private XDocument GetSummaries(MotorVehicle vehicle, IEnumerable<XElement> links, out bool hasSummaries, string applicationId, string summaryLinkRel, string summariesType)
        {
            XDocument xDocSummaries = null;
            hasSummaries = false;
            if (links.Where(x => x.Element("Rel").Value == summaryLinkRel).Count() > 0)
            {
                bool success = false;
                // The fetch, parse and ambiguity check are repeated as a whole each time an
                // exception carries the message 'AVE handled'; any other exception propagates.
                // There is no attempt limit, so the loop ends only on success or on a different
                // exception.
                while (!success)
                {
                    try
                    {
                        string summaries = _wsClient.GetSummariesRelatedTo(vehicle, applicationId, summariesType, OfType);
                        xDocSummaries = XDocument.Parse(summaries);
                        vehicle.CheckForAmbiguousMinorAttributes(xDocSummaries, _wsClient);
                        hasSummaries = true;
                        success = true;
                    }
                    catch (Exception ex)
                    {
                        //this is turned dirty by essentially using a returned value when exception is thrown.  We need to refresh and recall the caller
                        if (ex.Message != "AVE handled")
                        {
                            throw;
                        }
                    }
                }
            }

            return xDocSummaries;
        }
    }
}
