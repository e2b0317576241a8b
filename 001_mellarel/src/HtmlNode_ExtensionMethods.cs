/*
 * HtmlAgilityPack helpers that detect elements carrying the hiddenElement class while styled
 * 'DISPLAY: block', and strip both markers. Matching is a case-sensitive substring search in the
 * class and style values.
 */
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.Linq;

namespace mellarel
{
    public static class HtmlNode_ExtensionMethods
    {
        private static string CLASS_ATTRIBUTE = "class";
        private static string STYLE_ATTRIBUTE = "style";
        private static string HIDDEN_ELEMENT_CLASS = "hiddenElement";
        private static string DISPLAY_BLOCK_STYLE = "DISPLAY: block";

        public static bool IsHiddenBlock(this HtmlNode el)
        {
            return el.GetAttributeValue(CLASS_ATTRIBUTE, "").Contains(HIDDEN_ELEMENT_CLASS);
        }

        public static bool IsBrokenHiddenBlock(this HtmlNode el)
        {
            return el.IsHiddenBlock() && el.GetAttributeValue(STYLE_ATTRIBUTE, "").Contains(DISPLAY_BLOCK_STYLE);
        }

        public static void UnhideBrokenHiddenBlock(this HtmlNode el)
        {
            el.Attributes[CLASS_ATTRIBUTE].RemoveAttributeValue(HIDDEN_ELEMENT_CLASS);
            el.Attributes[STYLE_ATTRIBUTE].RemoveAttributeValue(DISPLAY_BLOCK_STYLE);
        }

        /// <summary>
        /// A missing attribute is ignored. An exact match removes the whole attribute; otherwise
        /// every occurrence is cut out, so 'DISPLAY: block; color: red' becomes '; color: red'.
        /// </summary>
        public static void RemoveAttributeValue(this HtmlAttribute attr, string val)
        {
            if (attr == null)
            {
                return;
            }

            if (attr.Value == val)
            {
                attr.Remove();
            }
            else
            {
                attr.Value = attr.Value.Replace(val, "");
            }
        }
    }
}
