using System;
using System.Linq;
using System.Collections.Generic;
using mellarel.WS;
using System.Xml.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Concurrent;

namespace mellarel.Specifications
{
    /// <summary>
    /// A collection of items, their value/units, and the link(s) to the originating docs
    /// </summary>
    internal class SpecificationGroup
    {
        #region Public Vars

        /// <summary>
        /// All of the Specifications sections that will be displayed
        /// </summary>
        public string FinalOutput
        {
            get
            {
                return _finalOutput;
            }
        }

        /// <summary>
        /// The type of Specifications links
        /// </summary>
        public string SpecType
        {
            get
            {
                return _specType;
            }
        }

        #endregion Public Vars

        #region Protected Vars

        /// <summary>
        /// The Web Service being used to interface with MELLAREL
        /// </summary>
        protected WSClient _wsClient;

        /// <summary>
        /// The folderpath for the xslt files
        /// </summary>
        protected string _xsltPath;

        /// <summary>
        /// Links to all of the details xml (fully-enumerated links that match based on the DataList link
        /// </summary>
        protected List<string> _rawDetails;

        /// <summary>
        /// The html for all of the specifications that will be outputted
        /// </summary>
        protected string _finalOutput;

        /// <summary>
        /// The title of the type of specification (Capacity, Measurement, Sequence, etc)
        /// </summary>
        protected string _specType;

        /// <summary>
        /// The specifications info described in the link xml file
        /// </summary>
        protected List<XElement> _specApps;

        #endregion Protected Vars

        #region Constructor

        /// <summary>
        /// Constructor with the raw detail xml
        /// </summary>
        /// <param name="details"></param>
        public SpecificationGroup(List<string> details, WSClient wsClient, string xsltPath)
        {
            _rawDetails = details;
            _wsClient = wsClient;
            _xsltPath = xsltPath;
        }

        /// <summary>
        /// Constructor with all of the detail groupings
        /// </summary>
        /// <param name="specApps"></param>
        public SpecificationGroup(List<XElement> specApps, WSClient wsClient, string xsltPath)
        {
            _specApps = specApps;
            _wsClient = wsClient;
            _xsltPath = xsltPath;
        }

        #endregion Constructor

        #region Internal Methods

        /// <summary>
        /// Factory method used to create all the various speficiation group types
        /// </summary>
        /// <param name="summaryGroup"></param>
        /// <param name="wsClient"></param>
        /// <param name="vehicle"></param>
        /// <param name="xsltPath"></param>
        /// <returns></returns>
        internal static SpecificationGroup CreateSpecificationGroup(IGrouping<string, XElement> summaryGroup, WSClient wsClient, MotorVehicle vehicle, string xsltPath)
        {
            ConcurrentBag<string> details = new ConcurrentBag<string>();
            Parallel.ForEach(summaryGroup,
                             (summary) =>
                             {
                                 var link = summary.Element("Links").Elements("Link").First(x => x.Element("Rel").Value == "Self").Element("Href").Value;
                                 var detail = wsClient.FollowLink(vehicle, link, -1);
                                 if (detail.Length > "<?xml version=\"1.0\"?>".Length)
                                 {
                                    details.Add(detail);
                                 }
                             });
            
            if (summaryGroup.Key == "Capacity")
            {
                return new CapacityGroup(details.ToList(), wsClient, xsltPath);
            }
            else if (summaryGroup.Key == "Measurement")
            {
                return new MeasurementGroup(details.ToList(), wsClient, xsltPath);
            }
            else if (summaryGroup.Key == "Reference Diagrams")
            {
                return new DiagramGroup(details.ToList(), wsClient, xsltPath);
            }
            else if (summaryGroup.Key == "Turning Torque")
            {
                return new TorqueGroup(details.ToList(), wsClient, xsltPath);
            }
            else if (summaryGroup.Key == "Reset Relearn")
            {
                return new ResetRelearnGroup(details.ToList(), wsClient, xsltPath);
            }
            else if (summaryGroup.Key == "Sequence")
            {
                return new SequenceGroup(details.ToList(), wsClient, xsltPath);
            }
            else if (summaryGroup.Key == "Component Replacement")
            {
                return new ComponentReplacementGroup(details.ToList(), wsClient, xsltPath);
            }
            else
            {
                log.Error("New spec type found: " + summaryGroup.Key);
                return null;
            }
        }
        #endregion Internal Methods

        #region Protected Methods

        /// <summary>
        /// Create all the Specifications sections and store them
        /// </summary>
        internal virtual void ProcessSpecs()
        {
            Prep();
            var groupedSpecApps = _specApps.OrderBy(x => x.Element("Taxonomy").Element("LiteralName").Value)
                                           .GroupBy(x => x.Element("Taxonomy").Element("InfoObject").Element("InfoObjectID").Value);
            
            List<SpecificationGrouping> allSpecGroupings = new List<SpecificationGrouping>();
            foreach (var groupedByInfoObject in groupedSpecApps)
            {
                allSpecGroupings.AddRange(ProcessInfoObjectGrouping(groupedByInfoObject));
            }
            StringBuilder finalOutput = new StringBuilder("");
            foreach (var grouping in allSpecGroupings)
            {
                finalOutput.Append(grouping.OutputString);
            }
            _finalOutput = finalOutput.Length > 0 ? "<h2>" + _specType + "</h2>" + finalOutput.ToString():"";
        }

        /// <summary>
        /// Create each group and process spec groupings for each
        /// </summary>
        /// <param name="groupedByInfoObject"></param>
        /// <returns></returns>
        protected virtual List<SpecificationGrouping> ProcessInfoObjectGrouping(IGrouping<string, XElement> groupedByInfoObject)
        {
            List<SpecificationGrouping> specGroupings = new List<SpecificationGrouping>();
            var groupedByActions = groupedByInfoObject.GroupBy(x => x.Element("Taxonomy").Element("Action").Value);
            foreach (var groupedByAction in groupedByActions)
            {
                specGroupings.Add(new SpecificationGrouping(groupedByAction));
            }

            Parallel.ForEach(specGroupings,
                             (grouping) =>
                             {
                                 string title = grouping.GroupElements.First().Element("Taxonomy").Element("LiteralName").Value;
                                 StringBuilder specsOutput = new StringBuilder("<h3>" + title + "</h3>");
                                 ProcessActionGroup(title, specsOutput, grouping.GroupElements);
                                 grouping.OutputString = specsOutput.ToString();
                             });

            return specGroupings;
        }

        /// <summary>
        /// Create a single spec grouping
        /// </summary>
        /// <param name="title"></param>
        /// <param name="sb"></param>
        /// <param name="groupedByActionInIO"></param>
        protected virtual void ProcessActionGroup(string title, StringBuilder sb, IEnumerable<XElement> groupedByActionInIO)
        {
            List<string> headers = new List<string>();
            headers.Add("Qualifiers");
            headers.Add("Base Value");
            var sortedSpecApps = groupedByActionInIO.OrderBy(x => x.GetQualifierAndPosition());
            List<string> docsLinks = new List<string>();
            List<List<string>> docsFullNameLinks = new List<List<string>>();
            List<string> docsNotes = new List<string>();
            List<string> specAppNotes = new List<string>();
            List<string> serviceProcs = new List<string>();
            PopulateNonItemData(sortedSpecApps, docsLinks, docsNotes, docsFullNameLinks, specAppNotes, serviceProcs);

            List<int> tablelessIndexes = new List<int>();
            List<List<string>> valueLists = new List<List<string>>();
            PopulateTableData(headers, sortedSpecApps, docsNotes, specAppNotes, docsLinks, tablelessIndexes, valueLists);

            if (valueLists.Count() > 0)
            {
                GenerateSpecHtml(sb, headers, valueLists);
            }
            if (tablelessIndexes.Count() > 0)
            {
                GenerateTablelessHtml(sb, tablelessIndexes, docsFullNameLinks, docsNotes, specAppNotes);
            }
            if (serviceProcs.Count() > 0)
            {
                GenerateServiceProcHtml(sb, serviceProcs, title);
            }
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Turn the rawDetails into the appropriate linq structure if it's not already present
        /// </summary>
        private void Prep()
        {
            if (_specApps == null && _rawDetails != null)
            {
                ConcurrentBag<XElement> specApps = new ConcurrentBag<XElement>();
                Parallel.ForEach(
                    _rawDetails,
                    (detail) =>
                    {
                        XDocument finalXml = XDocument.Parse(detail);
                        foreach (var specApp in finalXml.Descendants("Body").First().Element("Specifications").Elements("SpecificationApp"))
                        {
                            specApps.Add(specApp);
                        }
                    });
                _specApps = specApps.ToList();
            }
        }

        /// <summary>
        /// Output Service Procedures(Actions) sections to the html
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="serviceProcs"></param>
        /// <param name="title"></param>
        private void GenerateServiceProcHtml(StringBuilder sb, List<string> serviceProcs, string title)
        {
            string serviceProcString = "<ServiceProcedures>" + string.Join("", serviceProcs) + "</ServiceProcedures>";
            string decodedServiceProcs = XsltUtils.HtmlDecodeTransform(serviceProcString, _xsltPath);

            string xsltFile = @"Specifications.ServiceProcedures.xslt";
            string serviceProceduresHtmlString = XsltUtils.RunTransformForString(decodedServiceProcs, _xsltPath, xsltFile, title);
            sb.Append(serviceProceduresHtmlString);

        }

        /// <summary>
        /// Output specifications without a "value" to the html
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="linkOnlyIndexes"></param>
        /// <param name="docsFullNameLinks"></param>
        /// <param name="docsNotes"></param>
        /// <param name="specAppNotes"></param>
        private void GenerateTablelessHtml(StringBuilder sb, List<int> linkOnlyIndexes, List<List<string>> docsFullNameLinks, List<string> docsNotes, List<string> specAppNotes)
        {
            //for no values, just add the doc links and the notes
            sb.Append("<span>");
            foreach (var index in linkOnlyIndexes)
            {
                foreach (string docLink in docsFullNameLinks[index])
                {
                    sb.Append("<div>" + docLink + "</div>");
                }

                if (!string.IsNullOrWhiteSpace(docsNotes[index]))
                {
                    sb.Append("<div>*" + docsNotes[index] + "</div>");
                }

                if (!string.IsNullOrWhiteSpace(specAppNotes[index]))
                {
                    sb.Append("<div>*" + specAppNotes[index] + "</div>");
                }
            }
            sb.Append("</span>");
        }

        /// <summary>
        /// Get the non-item info out of the XML structure and store it
        /// </summary>
        /// <param name="sortedSpecApps"></param>
        /// <param name="docsLinks"></param>
        /// <param name="docsNotes"></param>
        /// <param name="docsFullNameLinks"></param>
        /// <param name="specAppNotes"></param>
        /// <param name="serviceProcs"></param>
        private void PopulateNonItemData(IEnumerable<XElement> sortedSpecApps, List<string> docsLinks, List<string> docsNotes, List<List<string>> docsFullNameLinks, List<string> specAppNotes, List<string> serviceProcs)
        {
            foreach (var specApp in sortedSpecApps)
            {
                List<string> perDocNotes = new List<string>();
                List<string> perDocLinks = new List<string>();
                List<string> fullNameLinks = new List<string>();
                var groupedByDocSet = specApp.Element("DocumentSets").Elements("DocumentSet");
                foreach (var docSet in groupedByDocSet)
                {
                    var docSetDocs = docSet.Element("Documents").Elements("ContentDocument");
                    foreach (var docSetDoc in docSetDocs.OrderBy(x => int.Parse(x.Element("Sequence").Value)))
                    {
                        var docLinks = GetDocLinks(docSetDoc, specApp, perDocNotes, fullNameLinks);
                        perDocLinks.AddRange(docLinks);
                    }
                }

                docsLinks.Add(string.Join(", ", perDocLinks.Where(x => !string.IsNullOrWhiteSpace(x))));
                docsNotes.Add(string.Join(" ", perDocNotes.Where(x => !string.IsNullOrWhiteSpace(x))));
                docsFullNameLinks.Add(fullNameLinks);
                specAppNotes.Add(specApp.GetNotes());

                //get the Service Procedures info
                var group = specApp.Element("ServiceProcedures").Elements("ServiceProcedure");
                foreach (var serviceProc in group.OrderBy(x => int.Parse(x.Element("Sequence").Value)))
                {
                    serviceProcs.Add(serviceProc.ToString());
                }
            }

        }

        /// <summary>
        /// Turn the spec items into html
        /// </summary>
        /// <param name="sb"></param>
        /// <param name="headers"></param>
        /// <param name="valueLists"></param>
        private void GenerateSpecHtml(StringBuilder sb, List<string> headers, List<List<string>> valueLists)
        {
            sb.Append("<table><thead><tr>");
            foreach (string header in headers)
            {
                if (header.Contains("<td"))
                {
                    sb.Append(header);
                }
                else
                {
                    sb.Append("<td>" + header + "</td>");
                }
            }
            sb.Append("</tr></thead><tbody>");
            foreach (List<string> values in valueLists)
            {
                sb.Append("<tr>");
                foreach (string value in values)
                {
                    sb.Append("<td>" + value + "</td>");
                }
                sb.Append("</tr>");
            }
            sb.Append("</tbody></table>");
        }

        /// <summary>
        /// Turn the links into directly openable links for the html
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="fullSpecApp"></param>
        /// <param name="notes"></param>
        /// <param name="fullNameLinks"></param>
        /// <returns></returns>
        private List<string> GetDocLinks(XElement doc, XElement fullSpecApp, List<string> notes, List<string> fullNameLinks)
        {
            List<string> docLinks = new List<string>();
            int linkTextCounter = 1;
            var specQualifier = fullSpecApp.GetQualifierAndPosition();
            if (specQualifier == "")
            {
                specQualifier = fullSpecApp.Element("Taxonomy").Element("LiteralName").Value;
            }
            var links = doc.Element("Links").Elements("Link");
            foreach (var link in links)
            {
                var fileType = doc.GetFileExtension();
                var fullLinkText = specQualifier + " : " + link.Element("Rel").Value.Replace("SpecificationsDocument", "Specifications Document");
                string customProtocolTag = "<a class=\"linkedDoc\" href=\"mellarelLinkDocument://?fullLink=" + link.Element("Href").Value + fileType + "&documentName=" + fullLinkText.Replace(" ", "%20") + "\">";
                docLinks.Add(customProtocolTag + (linkTextCounter++).ToString() + @"</a>");
                fullNameLinks.Add(customProtocolTag + fullLinkText + @"</a>");
            }
            if (docLinks.Count > 0)
            {
                notes.Add(doc.GetNotes());
            }
            return docLinks;
        }

        /// <summary>
        /// Pull out the spec items and stored them in the proper place in the structures
        /// </summary>
        /// <param name="headers"></param>
        /// <param name="sortedSpecApps"></param>
        /// <param name="docsNotes"></param>
        /// <param name="specAppNotes"></param>
        /// <param name="docsLinks"></param>
        /// <param name="tablelessIndexes"></param>
        /// <param name="valueLists"></param>
        private static void PopulateTableData(List<string> headers, IEnumerable<XElement> sortedSpecApps, List<string> docsNotes, List<string> specAppNotes, List<string> docsLinks, List<int> tablelessIndexes, List<List<string>> valueLists)
        {
            bool showDocLinks = docsLinks.Where(x => !string.IsNullOrEmpty(x)).Count() > 0;
            for (int i = 0; i < sortedSpecApps.Count(); i++)
            {
                var itemGrouping = sortedSpecApps.ElementAt(i).Element("Items").Elements("Specification");
                itemGrouping = itemGrouping.OrderBy(x => x.Element("UnitOfMeasure").Value);
                //if items have values, populate the table
                if (itemGrouping.Count() > 0)
                {
                    //build headers from the first spec with items
                    if (valueLists.Count == 0)
                    {
                        var parameters = itemGrouping.First().Element("ExtendedParameters").Elements("Parameter").OrderBy(x => x.Element("Name").Value);
                        foreach (var param in parameters)
                        {
                            if (param.Element("Value").Value != "Not applicable")
                            {
                                headers.Add(param.Element("Name").Value.Replace('_', ' '));
                            }
                        }
                        if (showDocLinks)
                        {
                            headers.Add("<td width='50em'><img src='../icons/IS028.jpg'/></td>");
                        }
                        headers.Add("Notes");
                    }
                    for (int j = 0; j < itemGrouping.Count(); j++)
                    {
                        List<string> values = new List<string>();
                        values.Add(sortedSpecApps.ElementAt(i).GetQualifierAndPosition());
                        values.Add(itemGrouping.ElementAt(j).GetSpecValue() + " " + itemGrouping.ElementAt(j).GetSpecUnit());
                        var paramGrouping = itemGrouping.ElementAt(j).Element("ExtendedParameters").Elements("Parameter").OrderBy(x => x.Element("Name").Value);
                        foreach (XElement param in paramGrouping)
                        {
                            if (param.Element("Value").Value != "Not applicable")
                            {
                                values.Add(param.Element("Value").Value);
                            }
                        }
                        if (showDocLinks)
                        {
                            values.Add(docsLinks[i]);
                        }
                        string[] allNotes = { itemGrouping.ElementAt(j).GetNotes(), docsNotes[i], specAppNotes[i] };
                        values.Add(string.Join(" ", allNotes.Where(x => !string.IsNullOrWhiteSpace(x))));

                        valueLists.Add(values);
                    }
                } //if items have no values
                else
                {
                    tablelessIndexes.Add(i);
                }
            }
        }

        #endregion Private Methods

        #region Log

        private static readonly log4net.ILog log = Logger.GetLog(typeof(SpecificationGroup));

        #endregion Log
    }

    /// <summary>
    /// Wraps a grouping of elements with the output string for display
    /// </summary>
    internal class SpecificationGrouping
    {
        #region Public Vars

        /// <summary>
        /// The key for the specific grouping (ie "Measurement","Sequence", etc)
        /// </summary>
        internal string OrderKey
        {
            get;
            private set;
        }

        /// <summary>
        /// The text for the final output of the grouping
        /// </summary>
        internal string OutputString
        {
            get;
            set;
        }

        /// <summary>
        /// The set of specification elements included in the group
        /// </summary>
        internal List<XElement> GroupElements
        {
            get;
            private set;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="grouping"></param>
        public SpecificationGrouping(IGrouping<string, XElement> grouping)
        {
            OrderKey = grouping.Key;
            GroupElements = grouping.ToList();
        }

        #endregion
    }
}
