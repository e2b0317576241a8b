/*
 * Writes the "Related Tests" block: WriteStart opens a span with a heading, WriteRefSetLink adds
 * one link per reference set, WriteEnd closes the span, and WriteEmpty writes an empty span
 * instead.
 */
using System.IO;
using System.Security;

namespace mellarel.HtmlOut { 
    class SAESupportingDTCTestsGenerator
    {
        public void WriteStart(FileStream fsOut)
        {
            WFileUtils.Append(fsOut, "<span>");
            WFileUtils.Append(fsOut, "<h4>Related Tests</h4>");
        }

        public void WriteEnd(FileStream fsOut)
        {
            WFileUtils.Append(fsOut, "</span>");
        }

        public void WriteRefSetLink(FileStream fsOut, string refSetName, string applicationId)
        {
            // The link uses a custom scheme carrying the escaped application id as its query.
            WFileUtils.Append(fsOut, "<a href=\"mellarelLinkDTC://ReferenceSet?applicationId=" + SecurityElement.Escape(applicationId) + "\">" + SecurityElement.Escape(refSetName) + "</a></br>");
        }

        internal void WriteEmpty(FileStream fsOut)
        {
            WFileUtils.Append(fsOut, "<span></span>");
        }
    }
}
