/*
 * Writes a specification page from a summary response. Summaries under the first Body are grouped
 * by category article, and each group is built and processed in parallel. Groups are written in
 * SpecType order between the page start and end; if no group has non-empty FinalOutput, a
 * no-documents page is written instead.
 */
using System.Linq;
using System.Xml.Linq;
using mellarel.Specifications;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.IO;
using mellarel.WS;

namespace mellarel.HtmlOut
{
    internal class SpecificationGenerator : HtmlGenerator
    {
        public SpecificationGenerator(WSClient wsClient, string xsltPath, string vehicleDescription) : base(wsClient, xsltPath, vehicleDescription) { }

        public void HandleSpecificationsRequest(string summaries, MotorVehicle vehicle, FileStream fsOut, string title)
        {
            var sDoc = XDocument.Parse(summaries);
            var xApps = sDoc.Descendants("Body").First().Element("Applications").Elements("SpecificationApplicationSummary");

            var categoryGroups = xApps.GroupBy(sp => sp.Element("Category").Element("Article").Value);

            var specGroups = new ConcurrentBag<SpecificationGroup>();
            // Parallel.ForEach adds from several threads, hence the ConcurrentBag; its order is
            // arbitrary, which is why the groups are sorted by SpecType before writing. Null
            // groups are skipped.
            Parallel.ForEach(categoryGroups, summaryGroup => {
                var specGroup = SpecificationGroup.CreateSpecificationGroup(summaryGroup, _wsClient, vehicle, _xsltPath);
                if (specGroup != null) {
                    specGroup.ProcessSpecs();
                    specGroups.Add(specGroup);
                }
            });

            var hasAnyData = specGroups.Where(x => x.FinalOutput != "").Count() > 0;

            if (hasAnyData) {
                WFileUtils.Append(fsOut, GetHtmlStart(title));
                foreach (var specGroup in specGroups.OrderBy(x => x.SpecType)) {
                    WFileUtils.Append(fsOut, specGroup.FinalOutput);
                }
                WFileUtils.Append(fsOut, GetHtmlEnd(true)); 
            }
            else {
                WFileUtils.Append(fsOut, GetNoDocsHtml(title)); 
            }
        }
    }
}
