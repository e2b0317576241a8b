/*
 * Writes part rows into an estimating table. For each part application summary it fetches the
 * detail document and emits one row per current U-coded price for each part, with fallback rows
 * when pricing is missing. The tag-name properties are virtual so a subclass can run the same walk
 * over a differently tagged response. The writeExpanded flag given to GetWriteDetails is held in a
 * field so the row writer can hide rows when the application starts collapsed.
 */
using mellarel.WS;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace mellarel.HtmlOut
{
    class PartGenerator : HtmlGenerator
    {
        protected bool _writeExpanded;

        public override string OfType
        {
            get
            {
                return "Parts";
            }
        }

        protected virtual string ApplicationSummaryTag
        {
            get
            {
                return "PartApplicationSummary";
            }
        }

        protected virtual string AppGroupTag
        {
            get
            {
                return "Parts";
            }
        }

        protected virtual string AppTag
        {
            get
            {
                return "PartApp";
            }
        }

        protected virtual string ItemTag
        {
            get
            {
                return "Part";
            }
        }

        public PartGenerator(WSClient wsClient, string xsltPath, string vehicleDescription)
            : base(wsClient, xsltPath, vehicleDescription)
        {
        }

        public void GetWriteDetails(MotorVehicle vehicle, XDocument xDocSummaries, string applicationId, FileStream fsOut, bool writeExpanded)
        {
            _writeExpanded = writeExpanded;
            // Summaries are sorted by display name. Each one then costs one detail request, made
            // in sequence.
            IEnumerable<XElement> partSummaryList = from x in xDocSummaries.Descendants(ApplicationSummaryTag) orderby x.GetDisplayName() select x;
            foreach (XElement summary in partSummaryList)
            {
                string detailAppId = summary.Element("ApplicationID").Value;

                string detail = _wsClient.GetDetails(vehicle, detailAppId, OfType);
                XDocument xDocDetail = XDocument.Parse(detail);
                WriteAppDetail(xDocDetail, detailAppId, summary.GetDisplayName(), fsOut);
            }
        }

        protected virtual void WriteAppDetail(XDocument xDocDetail, string detailAppId, string appName, FileStream fsOut)
        {
            // Single throws InvalidOperationException unless the detail holds exactly one
            // application element under the group tag.
            XElement partApp = xDocDetail.Element("MWSInformationContentRs").Element("Body").Element(AppGroupTag).Elements(AppTag).Single();

            // The vector-image link is decided once per application and repeated on every item
            // row.
            string htmlLink = partApp.Element("Links").Elements("Link").Where(x => x.Element("Rel").Value == "PartVectorIllustrationsSummary").Count() == 0 ? "" : GetVILink(detailAppId);

            foreach (XElement part in partApp.Element("Items").Elements(ItemTag))
            {
                WritePartRows(part, detailAppId, appName, htmlLink, fsOut);
            }
        }

        private void WritePartRows(XElement part, string partAppId, string partName, string viHtml, FileStream fsOut)
        {
            // Only pricing families with country code U are used. Each part yields at least one
            // row: one per current price; one per matching family with no current price (empty
            // price, family manufacturer); or one with empty price and manufacturer when no family
            // matches.
            IEnumerable<XElement> pricingFamilies = part.Element("PricingFamilies").Elements("PartPricingFamily").Where(x => x.Element("CountryInfo").Element("Code").Value == "U");
            if (pricingFamilies.Count() > 0)
            {
                foreach (XElement family in pricingFamilies)
                {
                    string lineMfr = family.Element("ManufacturerInfo").Element("Name").Value;

                    // IsCurrent must be exactly 'true'; any other text counts as not current.
                    IEnumerable<XElement> currentPrices = family.Element("Pricing").Elements("PartPricing").Where(x => x.Element("IsCurrent").Value == "true");
                    if (currentPrices.Count() > 0)
                    {
                        foreach (XElement current in currentPrices)
                        {
                            string price = current.Element("Price").Value;
                            decimal cost;
                            // A parseable price is shown as currency in the current culture, so
                            // 12.5 becomes $12.50 under en-US. Anything else is kept as its raw
                            // text.
                            if (decimal.TryParse(price, out cost))
                            {
                                price = cost.ToString("C", CultureInfo.CurrentCulture);
                            }
                            string partNum = current.Element("OEMPartNumber").Value;
                            // An empty OEM part number falls back to the part's own PartNumber.
                            if (string.IsNullOrEmpty(partNum))
                            {
                                partNum = part.Element("PartNumber").Value;
                            }

                            WriteItemRow(part, partAppId, partName, viHtml, fsOut, partNum, price, lineMfr);
                        }
                    }
                    else
                    {
                        WriteItemRow(part, partAppId, partName, viHtml, fsOut, part.Element("PartNumber").Value, "", lineMfr);
                    }
                }
            }
            else
            {
                WriteItemRow(part, partAppId, partName, viHtml, fsOut, part.Element("PartNumber").Value, "", "");
            }
        }

        /// <summary>
        /// Every value is HTML-encoded before it goes into attributes or cell text. The row carries
        /// its data as attributes for the page scripts. It writes six cells: name with part number,
        /// checkbox, quantity selector, price, vector-image link and manufacturer, matching the
        /// application header's columns.
        /// </summary>
        private void WriteItemRow(XElement part, string partAppId, string partName, string viHtml, FileStream fsOut, string partNum, string price, string mfr)
        {
            string partId = WebUtility.HtmlEncode(part.Element("PartID").Value);
            string quantity = WebUtility.HtmlEncode(part.Element("Quantity").Value);
            partAppId = WebUtility.HtmlEncode(partAppId);
            partName = WebUtility.HtmlEncode(partName);
            partNum = WebUtility.HtmlEncode(partNum);
            price = WebUtility.HtmlEncode(price);
            mfr = WebUtility.HtmlEncode(mfr);

            // When the application starts collapsed, item rows are written with display:none so
            // they begin hidden.
            WFileUtils.Append(fsOut, "<tr " + (_writeExpanded ? "" : "style='display:none' ") + "class='ewtPartApp ewtItem' partId='" + partId + "' itemApplicationId='" + partAppId + "' itemType='1' itemName='" + partName
                + "' partNumber='" + partNum
                + "' price='" + price
                + "' mfr='" + mfr
                + "'>");

            WFileUtils.Append(fsOut, "<td class='ewtPartAppName'>" + partName + "<div class='ewtNameSubLine'>#" + partNum + @"</div>
                            </td>
                            <td>
                                <input type='checkbox' onclick='checkItem(this)'/>
                            </td>
                            <td>
                                <select class='ewtItemSelector' defaultQuantity='" + quantity + @"' onchange='qtyChanged(this);'/>
                            </td>
                            <td>" + price + @"</td>
                            <td>" + viHtml + @"</td>
                            <td>" + mfr + @"</td>
                        </tr>");
        }
    }
}
