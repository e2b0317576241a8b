/*
 * Turns fluid web-service XML into HTML table rows for the PartGenerator base class, which it sets
 * up through tag names and two overridden hooks. GetSummaryList picks the fluid application
 * summaries from a summary response. WriteAppDetail reads one detail response, works out the app's
 * quantity spec and illustration link once, and passes each Fluid item to WriteFluidRows.
 * WriteFluidRows decides from the pricing data how many rows that fluid gets, and WriteFluidRow
 * settles the quantity, unit and notes for one row and appends its markup to the shared output
 * stream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using mellarel.WS;
using System.IO;
using System.Globalization;
using System.Security;

namespace mellarel.HtmlOut
{
    internal class FluidGenerator : PartGenerator
    {
        /// <summary>
        /// These are the fluid-specific values the base class reads; "Fluids" is also the Body
        /// child that WriteAppDetail reads.
        /// </summary>
        public override string OfType { get { return "Fluids"; } }
        protected override string ApplicationSummaryTag { get { return "FluidApplicationSummary"; } }
        protected override string AppGroupTag { get { return "Fluids"; } }
        protected override string AppTag { get { return "FluidApp"; } }
        protected override string ItemTag { get { return "Fluid"; } }

        public FluidGenerator(WSClient wsClient, string xsltPath, string vehicleDescription) : base(wsClient, xsltPath, vehicleDescription) {}

        protected override IEnumerable<XElement> GetSummaryList(XDocument xDoc)
        {
            // The OrderBy sits inside SelectMany, so summaries are sorted by display name within
            // each MWSFluidSummaryRs response, not across responses.
            var apps = xDoc.Descendants("MWSFluidSummaryRs")
                .SelectMany(x => x.Element("Body").Element("Applications").Elements("FluidApplicationSummary").OrderBy(s => s.GetDisplayName()));

            return apps;
        }

        protected override void WriteAppDetail(XDocument xDocDetail, string detailAppId, string appName, FileStream fsOut)
        {
            // Single needs exactly one FluidApp in the response and throws
            // InvalidOperationException on zero or several; the quantity spec read next is
            // computed once and shared by every fluid row of the app.
            var fluidApp = xDocDetail.Element("MWSInformationContentRs").Element("Body").Element("Fluids").Elements("FluidApp").Single();
            
            string specNotes; string specUnit;
            var specQty = fluidApp.GetQuantitySpec(out specUnit, out specNotes);
            // The illustration cell gets a link only when the app has a Link whose Rel is
            // PartVectorIllustrationsSummary; otherwise it stays empty.
            var viHtml = fluidApp.Element("Links").Elements("Link").Where(x => x.Element("Rel").Value == "PartVectorIllustrationsSummary").Count() == 0 ? "" : GetVILink(detailAppId);

            foreach (var fluid in fluidApp.Element("Items").Elements("Fluid")) {
                WriteFluidRows(fluid, detailAppId, appName, viHtml, specQty, specUnit, specNotes, fsOut);
            }
        }

        private void WriteFluidRows(XElement fluid, string fluidAppId, string fluidName, string viHtml, string specQty, string specUnit, string specNotes, FileStream fsOut)
        {
            // Each fluid gets one unpriced row if no pricing family has country code "U".
            // Otherwise each such family gives one row per current price, or one unpriced row if
            // none is current. Example: two such families, the first with two current prices and
            // the second with none, give three rows.
            var prices = fluid.Element("PricingFamilies").Elements("PartPricingFamily").Where(x => x.Element("CountryInfo").Element("Code").Value == "U");
            if (prices.Count() > 0) {
                // write with price
                foreach (var pricing in prices) {
                    var currentPrices = pricing.Element("Pricing").Elements("PartPricing").Where(x => x.Element("IsCurrent").Value == "true");
                    if (currentPrices.Count() > 0) {
                        // write with current price
                        foreach (var currentPrice in currentPrices) {
                            string currentPriceString = currentPrice.Element("Price").Value;
                            decimal priceNum;
                            if (decimal.TryParse(currentPriceString, out priceNum)) {
                                // A price that parses as a decimal is shown as currency in the
                                // current culture, e.g. "12.5" becomes "$12.50" under en-US; text
                                // that does not parse is kept as is.
                                currentPriceString = priceNum.ToString("C", CultureInfo.CurrentCulture);
                            }
                            WriteFluidRow(fluid, fluidAppId, fluidName, viHtml, specQty, specUnit, specNotes, fsOut, currentPriceString);
                        }
                        // Skips the unpriced row for this family once its current prices are
                        // written.
                        continue;
                    }
                    // write with no current price
                    WriteFluidRow(fluid, fluidAppId, fluidName, viHtml, specQty, specUnit, specNotes, fsOut, "");
                }
                return;
            }
            // write with no price
            WriteFluidRow(fluid, fluidAppId, fluidName, viHtml, specQty, specUnit, specNotes, fsOut, "");
        }

        private void WriteFluidRow(XElement fluid, string fluidAppId, string fluidName, string viHtml, string specQty, string specUnit, string specNotes, FileStream fsOut, string price)
        {
            fluidName = fluid.AddFluidQualifiers(fluidName);
            var partNumber = fluid.Element("PartNumber").Value;
            var notes = fluid.GetNotes();

            string fluidQty;
            string fluidUnit;
            // The app-level spec is used only when both its quantity and unit are non-blank;
            // otherwise both come from the fluid's MaxCapacity and UnitOfMeasure, so the pair
            // never mixes sources.
            if (string.IsNullOrWhiteSpace(specQty) || string.IsNullOrWhiteSpace(specUnit)) {
                fluidQty = fluid.Element("MaxCapacity").Value;
                fluidUnit = fluid.Element("UnitOfMeasure").Value;
            }
            else {
                fluidQty = specQty;
                fluidUnit = specUnit;
            }

            var fluidGrade = fluid.Element("Grade").Element("Description") != null ? fluid.Element("Grade").Element("Description").Value : "";
            // The grade is added only if it is non-blank and not already in the item notes or spec
            // notes. Example: spec notes "Drain and fill" and grade "G1" give "Drain and fill
            // Grade: G1"; blank spec notes give just "G1". specNotes is a by-value parameter, so
            // the change stays within this row.
            if (!string.IsNullOrWhiteSpace(fluidGrade) && !notes.Contains(fluidGrade) && !specNotes.Contains(fluidGrade)) {
                if (string.IsNullOrWhiteSpace(specNotes)) {
                    specNotes = fluidGrade;
                }
                else {
                    specNotes = specNotes + " Grade: " + fluid.Element("Grade").Element("Description").Value;
                }
            }

            // Rows start hidden unless the inherited _writeExpanded flag is set; itemType is 2 and
            // mfr is empty here, and attribute values are XML-escaped with SecurityElement.Escape.
            WFileUtils.Append(fsOut, "<tr " + (_writeExpanded ? "" : "style='display:none' ") + "class='ewtFluidApp ewtItem' partId='" + SecurityElement.Escape(fluid.Element("FluidID").Value) +
                "' itemApplicationId='" + SecurityElement.Escape(fluidAppId) + 
                "' itemType='2' itemName='" + SecurityElement.Escape(fluidName) + 
                "' partNumber='" + SecurityElement.Escape(partNumber) + 
                "' price='" + SecurityElement.Escape(price) + 
                "' mfr='' unitOfMeasure='" + SecurityElement.Escape(fluidUnit) + "'>");

            // Six cells follow: name with notes, checkbox, an empty quantity select carrying the
            // default quantity and unit as attributes, an empty cell, the illustration link and
            // the spec notes.
            WFileUtils.Append(fsOut, "<td class='ewtFluidAppName'>" + SecurityElement.Escape(fluidName) + "<div class='ewtNameSubLine'>" + notes + "</div>\r\n" +
                            "                            </td>\r\n" +
                            "                            <td>\r\n" +
                            "                                <input type='checkbox' onclick='checkItem(this)'/>\r\n" +
                            "                            </td>\r\n" +
                            "                            <td>\r\n" +
                            "                                <select class='ewtItemSelector ewtFluidSelector' defaultQuantity='" + SecurityElement.Escape(fluidQty) + "' onchange='qtyChanged(this);' unitOfMeasure='" + SecurityElement.Escape(fluidUnit) + "'/>\r\n" +
                            "                            </td>\r\n" +
                            "                            <td></td>\r\n" +
                            "                            <td>" + viHtml + "</td>\r\n" +
                            "                            <td>" + specNotes + "</td>\r\n" +
                            "                        </tr>");
        }
    }
}
