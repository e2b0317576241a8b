/*
 * Supplies the component-locator summaries for the shared summary tab: each
 * CompLocApplicationSummary under every MWSCompLocSummaryRs, sorted by display name within its
 * response, with documents links enabled. The sort matters because the base class numbers
 * duplicate names only among neighbours.
 */
using mellarel.WS;
using HtmlAgilityPack;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace mellarel.HtmlOut
{
    class ComponentLocatorGenerator : HtmlGenerator
    {
        protected override bool OutputDocsLinkForSummaries { get { return true; } }

        public ComponentLocatorGenerator(WSClient wsClient, string xsltPath, string vehicleDescription)
            : base(wsClient, xsltPath, vehicleDescription)
        {
        }

        protected override IEnumerable<XElement> GetSummaryList(XDocument xDoc)
        {
            var xSummaries = from appSummaryRs in xDoc.Descendants("MWSCompLocSummaryRs")
                             from summaryList in (from result in appSummaryRs.Element("Body").Element("Applications").Elements("CompLocApplicationSummary") orderby result.GetDisplayName() select result)
                             select summaryList;

            return xSummaries;
        }
    }
}
