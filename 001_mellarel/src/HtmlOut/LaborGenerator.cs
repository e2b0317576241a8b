/*
 * Writes estimated-work-time rows into an HTML table stream. The public WriteLaborRows records the
 * application id and expand flag in fields, picks the EstimatedWorkTime list for the content type,
 * and hands each item to the private overload. That overload writes a base row and, when the
 * matching descriptions are non-blank, an additional row and an all row. The three Get…Details
 * methods supply each row's hours, name and optional quantity selector, and WriteLaborRow turns
 * them into markup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Xml.Linq;

namespace mellarel.HtmlOut
{
    class LaborGenerator
    {
        /// <summary>
        /// Set by each public WriteLaborRows call and read by WriteLaborRow, so rows use the values
        /// from the latest public call.
        /// </summary>
        private bool _writeExpanded;
        private string _applicationId;

        public LaborGenerator()
        {
        }

        public void WriteLaborRows(XElement xApp, FileStream fsOut, string ofType, string applicationId, bool writeExpanded)
        {
            _applicationId = applicationId;
            _writeExpanded = writeExpanded;

            IEnumerable<XElement> laborItems;

            // Maintenance schedule apps keep their work times under EstimatedWorkTimes; every
            // other content type keeps them under Items.
            if (ofType == "MaintenanceSchedules") {
                laborItems = xApp.Element("EstimatedWorkTimes").Elements("EstimatedWorkTime");
            }
            else {
                laborItems = xApp.Element("Items").Elements("EstimatedWorkTime");
            }

            // Overall loop for all Estimated Work Times in Vehicle App
            foreach (var xLaborItem in laborItems) {
                WriteLaborRows(xLaborItem, fsOut);
            }
        }

        private void WriteLaborRows(XElement laborItem, FileStream fsOut)
        {
            string baseLaborName;
            string baseLaborHrs;
            string baseLaborCountHtml;

            string adtlLaborName;
            string adtlLaborHrs;
            string adtlLaborCountHtml;

            string allLaborName;
            string allLaborHrs;
            string allLaborCountHtml;

            // Any interval other than exactly "Hours" is treated as whole minutes by the
            // Get…Details methods.
            bool isLaborTimeInHours = laborItem.Element("LaborTimeInterval").Value == "Hours";

            var estimatedWorkTimeId = laborItem.Element("EstimatedWorkTimeID").Value;
            var requiredSkillLevel = laborItem.Element("RequiredSkill").Element("Name").Value;

            GetBaseLaborDetails(laborItem, out baseLaborName, out baseLaborHrs, out baseLaborCountHtml, isLaborTimeInHours);
            // The base row is written for every item, carries laborType 0 and is the only row
            // given the item's notes.
            WriteLaborRow(laborItem, fsOut, estimatedWorkTimeId, baseLaborName, "0", baseLaborHrs, baseLaborCountHtml, requiredSkillLevel, laborItem.GetNotes());

            // The additional (type 1) and all (type 2) rows appear only when their description is
            // non-blank; both description elements must exist, since reading Value from a missing
            // one throws.
            if (!string.IsNullOrWhiteSpace(laborItem.Element("AdditionalLaborTimeDescription").Value)) {
                GetAdditionalLaborDetails(laborItem, out adtlLaborName, out adtlLaborHrs, out adtlLaborCountHtml, isLaborTimeInHours);
                WriteLaborRow(laborItem, fsOut, estimatedWorkTimeId, adtlLaborName, "1", adtlLaborHrs, adtlLaborCountHtml, requiredSkillLevel, "");
            }

            if (!string.IsNullOrWhiteSpace(laborItem.Element("AllLaborTimeDescription").Value)) {
                GetAllLaborDetails(laborItem, out allLaborName, out allLaborHrs, out allLaborCountHtml, isLaborTimeInHours);
                WriteLaborRow(laborItem, fsOut, estimatedWorkTimeId, allLaborName, "2", allLaborHrs, allLaborCountHtml, requiredSkillLevel, "");
            }
        }

        private void WriteLaborRow(XElement laborItem, FileStream fsOut, string itemId, string laborName, 
            string laborType, string laborHrs, string laborCountHtml, string requiredSkillLevel, string notes)
        {
            // Rows start hidden unless the expand flag is set; itemType is 0, laborType 0, 1 or 2
            // tells base, additional and all rows apart, and itemApplicationId holds the
            // EstimatedWorkTimeID.
            WFileUtils.Append(fsOut, "<tr " + (_writeExpanded ? "" : "style='display:none' ") + "class='ewtLabor ewtItem' itemApplicationId='" + SecurityElement.Escape(itemId) + "' itemType='0' laborType='" + laborType +
                            "' applicationId='" + SecurityElement.Escape(_applicationId) + "' itemName='" + SecurityElement.Escape(laborName) + "' hours='" + SecurityElement.Escape(laborHrs) + "'>");

            // Cells are name, checkbox, the optional selector, hours with the skill name in
            // parentheses such as "2.25 (Skill)", an empty picture cell and the notes.
            WFileUtils.Append(fsOut, "  <td class='ewtLaborName'>" + SecurityElement.Escape(laborName) + "\r\n" +
                            "                            </td>\r\n" +
                            "                            <td>\r\n" +
                            "                                <input type='checkbox' onclick='checkItem(this)'/>\r\n" +
                            "                            </td>\r\n" +
                            "                            <td>" + laborCountHtml + "\r\n" +
                            "                            </td>\r\n" +
                            "                            <td>" + SecurityElement.Escape(laborHrs) + " (" + SecurityElement.Escape(requiredSkillLevel) + ")\r\n" +// Hrs and skill level
                            "                            </td>\r\n" +
                            "                            <td></td> <!--Vector Image-->\r\n" +
                            "                            <td>" + notes + "\r\n" +
                            "                            </td>\r\n" +
                            "                        </tr>");
        }

        private void GetBaseLaborDetails(XElement laborItem, out string laborName, out string laborHrs, out string laborCountHtml, bool isHours)
        {
            if (isHours) {
                laborHrs = laborItem.Element("BaseLaborTime").Value;
            }
            else {
                // Minutes become hours rounded to two places: 135 gives "2.25", and 50 gives
                // 0.8333… and so "0.83". Convert.ToInt32 throws FormatException on text such as
                // "1.5", so minute values must be whole numbers.
                var numMinutes = Convert.ToInt32(laborItem.Element("BaseLaborTime").Value);
                laborHrs = (Math.Round((double)numMinutes / 60, 2)).ToString("0.00");
            }

            // A blank description falls back to the name "Base Labor".
            if (!string.IsNullOrWhiteSpace(laborItem.Element("BaseLaborTimeDescription").Value)) {
                laborName = laborItem.Element("BaseLaborTimeDescription").Value;
            }
            else {
                laborName = "Base Labor";
            }

            // Only the names "Each" and "One Side" get a quantity selector; its default comes from
            // Quantity, and a missing Quantity element gives an empty default because the cast
            // yields null.
            if (laborName == "Each" || laborName == "One Side") {
                laborCountHtml = "<select class='ewtItemSelector ewtLaborSelector' defaultQuantity='" + SecurityElement.Escape((string)laborItem.Element("Quantity")) + "' onchange='qtyChanged(this);'/>";
            }
            else {
                laborCountHtml = "";
            }
        }

        private void GetAdditionalLaborDetails(XElement laborItem, out string laborName, out string laborHrs, out string laborCountHtml, bool isHours)
        {
            if (isHours) {
                laborHrs = laborItem.Element("AdditionalLaborTime").Value;
            }
            else {
                var numMinutes = Convert.ToInt32(laborItem.Element("AdditionalLaborTime").Value);
                laborHrs = (Math.Round((double)numMinutes / 60, 2)).ToString("0.00");
            }

            laborName = laborItem.Element("AdditionalLaborTimeDescription").Value;
            if (laborName == "Each" || laborName == "One Side") {
                // Unlike the base row, the additional row's selector always defaults to 1.
                laborCountHtml = "<select class='ewtItemSelector ewtLaborSelector' defaultQuantity='1' onchange='qtyChanged(this);'/>";
            }
            else {
                laborCountHtml = "";
            }
        }

        private void GetAllLaborDetails(XElement laborItem, out string laborName, out string laborHrs, out string laborCountHtml, bool isHours)
        {
            if (isHours) {
                laborHrs = laborItem.Element("AllLaborTime").Value;
            }
            else {
                var numMinutes = Convert.ToInt32(laborItem.Element("AllLaborTime").Value);
                laborHrs = (Math.Round((double)numMinutes / 60, 2)).ToString("0.00");
            }

            laborName = laborItem.Element("AllLaborTimeDescription").Value;
            // The all row never gets a quantity selector.
            laborCountHtml = "";
        }
    }
}
