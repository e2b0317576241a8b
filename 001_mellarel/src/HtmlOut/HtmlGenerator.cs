/*
 * Base class for the HTML tab generators. It writes a summary tab as a list of document links and
 * supplies shared page pieces: page starts and ends, a no-documents page, the vector-image link
 * and an image wrapper page. Subclasses supply GetSummaryList, to find summaries in their
 * response, and OfType, to name their content type; the base versions throw NotSupportedException.
 * Output is appended to a caller-owned FileStream through WFileUtils, so fragments must be written
 * in page order.
 */
using mellarel.WS;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace mellarel.HtmlOut
{
    class HtmlGenerator
    {
        protected WSClient _wsClient;
        protected string _xsltPath;
        private string _vehicleDescription;

        public virtual string OfType { get { throw new NotSupportedException("This must be overridden in the subclass."); } }

        protected virtual bool OutputDocsLinkForSummaries { get { return false; } }

        public HtmlGenerator(WSClient wsClient, string xsltPath, string vehicleDescription)
        {
            _wsClient = wsClient;
            _xsltPath = xsltPath;
            _vehicleDescription = vehicleDescription;
        }

        /// <summary>
        /// An empty list produces a complete no-documents page instead of the normal start and end.
        /// Otherwise each summary becomes one div holding its link, named by GetCurrentDisplayName.
        /// The page ends without the recordLinkedDocs call.
        /// </summary>
        internal void ProcessTabSummaries(MotorVehicle vehicle, FileStream fsOut, string summaries, string title)
        {
            XDocument xDoc = XDocument.Parse(summaries);

            IEnumerable<XElement> summaryList = GetSummaryList(xDoc);

            if (summaryList.Count() == 0)
            {
                WFileUtils.Append(fsOut, GetNoDocsHtml(title));
                return;
            }

            WFileUtils.Append(fsOut, HtmlGenerator.GetDumbHtmlStart(title));

            int dupeCount = 0;
            string lastDisplayName = "";
            string nextDisplayName = "";
            // summaryList may be a deferred query, so each Count and ElementAt here can run it
            // again.
            for (int i = 0; i < summaryList.Count(); i++)
            {
                XElement summary = summaryList.ElementAt(i);
                string displayName = GetCurrentDisplayName(summaryList, ref dupeCount, ref lastDisplayName, ref nextDisplayName, i, summary);

                WFileUtils.Append(fsOut, "<div>" + summary.GetSummaryLink(displayName, OutputDocsLinkForSummaries) + "</div>");
            }

            WFileUtils.Append(fsOut, HtmlGenerator.GetHtmlEnd(false));
        }

        protected virtual IEnumerable<XElement> GetSummaryList(XDocument xDoc)
        {
            throw new NotSupportedException("This must be overridden in the subclass to provide an the actual parsing since the path varies.");
        }

        protected string GetNoDocsHtml(string title)
        {
            return "<html><head><title>" + title + "</title></head><body>No documents were found.</body></html>";
        }

        /// <summary>
        /// The ampersand is written as &amp;amp; because the URL sits inside an HTML attribute.
        /// viRequestType carries OfType, so this needs a subclass that overrides OfType.
        /// </summary>
        protected string GetVILink(string applicationId)
        {
            return "<a href='mellarelCmd://vectorImages?applicationId=" + WebUtility.HtmlEncode(applicationId) + "&amp;viRequestType=" + OfType + "'><img class='icon16' src='../icons/IS028.jpg'/></a>";
        }

        /// <summary>
        /// Numbers runs of adjacent equal names, compared case-insensitively, so the list must be
        /// sorted for duplicates to be found. nextDisplayName carries the lookahead into the next
        /// call, and lastDisplayName keeps the unnumbered name. Trace for A, A, B, C: i=0 matches
        /// the next name, count 1, giving 'A - 1'; i=1 matches the previous one, count 2, giving 'A
        /// - 2'; i=2 matches neither, giving 'B'; i=3 is last with next '', giving 'C'.
        /// </summary>
        private string GetCurrentDisplayName(IEnumerable<XElement> summaryList, ref int dupeCount, ref string lastDisplayName, ref string nextDisplayName, int i, XElement summary)
        {
            string displayName = i > 0 ? nextDisplayName : summary.GetDisplayName();
            nextDisplayName = i < (summaryList.Count() - 1) ? summaryList.ElementAt(i + 1).GetDisplayName() : "";

            bool isDupeWithPrev = displayName.Equals(lastDisplayName, StringComparison.InvariantCultureIgnoreCase);
            bool isDupeWithNext = displayName.Equals(nextDisplayName, StringComparison.InvariantCultureIgnoreCase);
            if (isDupeWithPrev || isDupeWithNext)
            {
                if (isDupeWithPrev)
                {
                    dupeCount++;
                }
                else if (isDupeWithNext)
                {
                    dupeCount = 1;
                }

                lastDisplayName = displayName;
                displayName += " - " + dupeCount;
            }
            else
            {
                lastDisplayName = displayName;
            }
            return displayName;
        }

        public static string GetDumbHtmlStart(string title)
        {
            return
            @" <html>
                          <link rel='stylesheet' type='text/css' href='../css/shared.css'/>
                          <head>
                            <title>" + title + @"
                            </title>
                          </head>
                        <body>";
        }

        /// <summary>
        /// Unlike GetDumbHtmlStart, this adds jQuery plus the shared, estimating and spinner
        /// scripts, for pages whose markup calls script functions.
        /// </summary>
        public static string GetHtmlStart(string title)
        {
            return
            @" <html>
                          <link rel='stylesheet' type='text/css' href='../css/shared.css'/>
                          <head>
                            <script src='../js/jquery-latest.min.js'></script>
                            <script src='../js/shared.js'></script>
                            <script src='../js/estimating.js'></script>
                            <script src='../js/spin.js'></script>
                            <script src='../js/jquery.spin.js'></script>
                            <title>" + title + @"
                            </title>
                          </head>
                        <body>";
        }

        /// <summary>
        /// Summary pages pass false; other pages keep the default, which appends a call to
        /// recordLinkedDocs before closing the body.
        /// </summary>
        public static string GetHtmlEnd(bool includeRecordLinkedDocs = true)
        {
            string ret = "</body>";

            if (includeRecordLinkedDocs)
            {
                ret += "<script>recordLinkedDocs();</script>";
            }

            ret += "</html>";

            return ret;
        }

        /// <summary>
        /// Writes a separate page that shows innerFilename as an image under the title heading;
        /// innerFilename is also the page title. includeAutoSize adds a script that sizes the image
        /// by its id 'linkImage'. The callback can append more markup before the closing tags.
        /// </summary>
        internal static void CreateHtmlWrapper(string innerFilename, string outerFilename, string title, Action<FileStream> extraInfoCallbackMethod, bool includeAutoSize)
        {
            Action<FileStream> fsMethod = fsOut =>
                        {
                            WFileUtils.Append(fsOut, HtmlGenerator.GetHtmlStart(innerFilename));
                            WFileUtils.Append(fsOut, "<h3>" + title + "</h3>");
                            WFileUtils.Append(fsOut, "<img id='linkImage' src='" + innerFilename + "'/>");

                            if (includeAutoSize)
                            {
                                WFileUtils.Append(fsOut, "<script>\r\n\t\t                             initializeImageSize('linkImage');\r\n                                   </script>");
                            }

                            if (extraInfoCallbackMethod != null)
                            {
                                extraInfoCallbackMethod(fsOut);
                            }

                            WFileUtils.Append(fsOut, " </body>\r\n                            </html>");
                        };

            WFileUtils.StreamFileWithLock(outerFilename, fsMethod, true);
        }
    }
}
