/*
 * Extension methods that turn vehicle specification XML elements into display strings: names with
 * qualifiers and position, values and ranges, units, fluid capacities, notes, maintenance
 * schedules and HTML links. Most results pass through CleanupHtmlChars, so symbols come out as
 * HTML entities. GetQuantitySpec narrows capacity specifications to one unit through
 * GetSpecInDesiredUnit and GetSpecInUnit, prefers a specification that includes the filter, and
 * builds its notes from GetIncludesFilterString and GetNotes. Most methods read required child
 * elements directly, so a missing child throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace mellarel
{
   
    public static class XElement_ExtensionMethods
    {
        private const string SUMMARY_SELF_LINK_CLASS = "summarySelfLink";
        private const string UNIT_OF_MEASURE_TAG = "UnitOfMeasure";
        private const string VALUE_TAG = "Value";
        /// <summary>
        /// Link scheme that GetSummaryLink puts before "://" when outPutDocsLink is true; NAV_LINK
        /// is used otherwise.
        /// </summary>
        private const String DOC_LINK = "mellarelLinkDocsViaDetail";
        private const String NAV_LINK = "mellarelLink";

        // Spec/?/Taxonomy tags

        public static String GetTaxonomyName(this XElement el, bool useLiteralName = true)
        {
            // Both branches need a Taxonomy child; the description branch also needs
            // InfoObject/Description.
            String name  = useLiteralName ? el.Element("Taxonomy").Element("LiteralName").Value : el.Element("Taxonomy").Element("InfoObject").Element("Description").Value;
            // TrimEnd drops the dangling separator when there is no qualifier or position, so "Oil
            // - " becomes "Oil". It also strips any trailing spaces or hyphens from the name
            // itself.
            return (name.CleanupHtmlChars() + " - " + GetQualifierAndPosition(el)).TrimEnd(new char[] {' ', '-'});
        }

       
        /// <summary>
        /// Returns the Value of the chosen capacity specification and passes out its unit and
        /// notes. All three are empty when Capacities, SpecificationApp or any specification is
        /// missing.
        /// </summary>
        public static String GetQuantitySpec(this XElement el, out String specUnit, out String specNotes)
        {
            var quantityEl = el.Element("Capacities");
            if (quantityEl != null)
            {
                var applicationEl = quantityEl.Element("SpecificationApp");
                if (applicationEl != null)
                {
                    var specifications = applicationEl.Element("Items").Elements("Specification");

                    // If Include Filter is not in the desired unit, then WS will return the same spec in "Oil Filter does not include disposable element" and "Includes filter" 
                    //       thus we will need to filter the incorrect unit out of the specification elements returned.

                    specifications = GetSpecInDesiredUnit(specifications);

                    // If the number of specifications is one, there is no need for more processing, 
                    //  else we need to select the correct specification
                         
                    XElement specification;
                    if (specifications.Count() == 1)
                    {
                        specification = specifications.First();
                    }
                    else
                    {
                        // When several specifications share the chosen unit, the first one whose
                        // Include_Filter value is "Includes" wins; otherwise the first of them is
                        // used.
                        specification = specifications.FirstOrDefault(sp => sp.GetIncludesFilter());
                        if (specification == null)
                        {
                            specification = specifications.FirstOrDefault();
                        }    
                    }

                    if (specification != null)
                    {
                        specNotes = specification.GetIncludesFilterString();
                        // The filter text comes first, then the notes; TrimEnd removes the joining
                        // space when there are no notes, e.g. "Includes filter. " becomes
                        // "Includes filter.".
                        specNotes = (specNotes + " " + specification.GetNotes()).TrimEnd(' ');

                        specUnit = specification.Element(UNIT_OF_MEASURE_TAG).Value.CleanupHtmlChars();
                        return specification.Element(VALUE_TAG).Value;
                    }
                }
            }
            // Out parameters must be set on every path, so the fallback also assigns them.
            specNotes = "";
            specUnit = "";
            return "";
        }

        /// <summary>
        /// Tries units in order: Quart, Ounce, Fluid Ounce (or Liter, gram, milliliter when
        /// preferUSUnits is false). The first unit with any match replaces the list; if none match,
        /// the input comes back unchanged. Example: specifications in Liter and Quart reduce to the
        /// Quart ones.
        /// </summary>
        private static IEnumerable<XElement> GetSpecInDesiredUnit(IEnumerable<XElement> specs, bool preferUSUnits = true)
        {
            String unitToUse = preferUSUnits ? "Quart" : "Liter";
            var filteredSpecs = GetSpecInUnit(specs, unitToUse);

            if (filteredSpecs.Count() > 0)
            {
                specs = filteredSpecs;
            }
            else
            {
                unitToUse = preferUSUnits ? "Ounce" : "gram";
                filteredSpecs = GetSpecInUnit(specs, unitToUse);

                if (filteredSpecs.Count() > 0)
                {
                    specs = filteredSpecs;
                }
                else
                {
                    unitToUse = preferUSUnits ? "Fluid Ounce" : "milliliter";
                    filteredSpecs = GetSpecInUnit(specs, unitToUse);

                    if (filteredSpecs.Count() > 0)
                    {
                        specs = filteredSpecs;
                    }
                }
            }
            return specs;
        }

        private static IEnumerable<XElement> GetSpecInUnit(IEnumerable<XElement> specs, String unit)
        {
            // The comparison ignores case under the invariant culture, so "quart" matches "Quart".
            // Every element needs a UnitOfMeasure child.
            var filteredSpecs = specs.Where(sp => sp.Element(UNIT_OF_MEASURE_TAG).Value.Equals(unit, StringComparison.InvariantCultureIgnoreCase));
            return filteredSpecs;
        }

        /// <summary>
        /// Maps the Include_Filter value: "Not applicable" or no parameter gives "", "Includes"
        /// gives "Includes filter.", and any other value gives "Does not include filter.".
        /// </summary>
        public static String GetIncludesFilterString(this XElement el)
        {
            XElement filterElement = el.GetIncludesFilterElement();
            if (filterElement != null)
            {
                if(filterElement.Element(VALUE_TAG).Value == "Not applicable")
                {
                    return "";
                }
                if(filterElement.Element(VALUE_TAG).Value == "Includes")
                {
                    return "Includes filter."; //Explaining the type of Zinc Drain Plug if "Includes filter"
                }
                return "Does not include filter."; //explaining type of Oil Filter if "Not Includes filter" like Spin On, cartridge, filterless, etc
            }
            return "";  //It will provide either filter default to "does not include filter."+spec IN THE DESIRED MEASURE if no value found
        }

        /// <summary>
        /// True only when the Include_Filter value is exactly "Includes"; a missing parameter
        /// counts as false.
        /// </summary>
        public static Boolean GetIncludesFilter(this XElement el)
        {
            XElement filterElement = el.GetIncludesFilterElement();
            if (filterElement != null)
            {
                if (filterElement.Element(VALUE_TAG).Value == "Includes")
                {
                    return true; //Explaining the type of Zinc Drain Plug if "Includes filter"
                }
                return false; //explaining type of Oil Filter if "Not Includes filter" like Spin On, cartridge, filterless, etc
            }
            return false;  //It will provide either filter default to "does not include filter."+spec IN THE DESIRED MEASURE if no value found
        }

        
        public static XElement GetIncludesFilterElement(this XElement el)
        {
            XElement parameters = el.Element("ExtendedParameters");
            if (parameters != null)
            {
                // SingleOrDefault throws InvalidOperationException if more than one Include_Filter
                // parameter exists, and every Parameter needs a Name child.
                return parameters.Elements("Parameter").SingleOrDefault(p => p.Element("Name").Value == "Include_Filter");
            }
            return null;
        }

        public static String GetSummaryLink(this XElement el, String name, Boolean outPutDocsLink)
        {
            var linkElements = el.Element("Links").Elements("Link");

            String linkProtocol = outPutDocsLink ? DOC_LINK : NAV_LINK;
            if (linkElements.Count() > 0)
            {
                XElement selfLinkEl = linkElements.SingleOrDefault(l => l.Element("Rel").Value == "Self");
                if (selfLinkEl != null)
                {
                    //Need to keep indentation for string below so it looks the WS content correctly.
                    return "<span class=" + SUMMARY_SELF_LINK_CLASS + "><a href='" + linkProtocol + "://" + selfLinkEl.Element("Href").Value + "'>" + name + @"</a>
                            </span>
                            <br/>";
                }
            }
            return "";
        }

        public static string GetFileExtension(this XElement el)
        {
            // Takes the part after the slash of a media type: "image/png" gives ".png" and
            // "image/svg+xml" gives ".svg". A Format value without a slash throws
            // IndexOutOfRangeException at parts[1].
            String[] parts = el.Element("Format").Value.Split('/');
            String fmt = parts[1];
            if (fmt.Equals("svg+xml", StringComparison.InvariantCultureIgnoreCase))
            {
                return ".svg";
            }
            return "." + fmt;
        }

        // Specification/?/DisplayName tags

        public static String GetDisplayName(this XElement el)
        {
            String name = el.Element("DisplayName").Value.CleanupHtmlChars();
            // As in GetTaxonomyName, a missing qualifier and position leaves no trailing " - ".
            String specName = (name + " - " + GetQualifierAndPosition(el)).TrimEnd(new char[] { ' ', '-' });
            return specName;

        }

        /// <summary>
        /// Appends the trade name, then the viscosity, and adds the temperature range in
        /// parentheses only when a viscosity is present. Example: "Engine Oil" with TradeName
        /// "Synthetic", Viscosity "5W-30" and TempRange "All" becomes "Engine Oil Synthetic 5W-30
        /// (All)".
        /// </summary>
        public static String AddFluidQualifiers(this XElement el, String currentName)
        {

            String visc = GetElValue(el, "Viscosity");
            String temp = GetElValue(el, "TempRange");
            String desc = GetElValue(el, "TradeName");

            if (!string.IsNullOrWhiteSpace(desc))
            {
                currentName = currentName + " " + desc;
            }
            if (!string.IsNullOrWhiteSpace(visc))
            {
                currentName = currentName + " " + visc;
                if (!string.IsNullOrWhiteSpace(temp))
                {
                    currentName = currentName + " (" + temp + ")";
                }
            }
            return currentName.CleanupHtmlChars();
        }

        /// <summary>
        /// Treats a missing optional child as an empty string, so AddFluidQualifiers can skip it.
        /// </summary>
        private static String GetElValue(XElement el, String valName)
        {
            if(el.Element(valName) == null)
            {
                return "";
            }
            return el.Element(valName).Value;
        }

        // Qualifier/?/DisplayName/UnitOfMeasure/?/Value tags

        public static String GetQualifierAndPosition(this XElement el)
        {
            var str = new StringBuilder();

            if (el.Element("Qualifiers") != null)
            {
                // Qualifiers are ordered by their numeric Sequence; a non-numeric Sequence makes
                // int.Parse throw FormatException.
                var qualifierInfos = el.Element("Qualifiers").Elements("QualifierInfo").OrderBy(x => int.Parse(x.Element("Sequence").Value));
                foreach (var qualifierInfo in qualifierInfos)
                {
                    str.Append(qualifierInfo.Element("Description").Value + " - ");
                }
            }

            // The position is appended unless it is missing or reads "N/A".
            if (el.Element("Position") != null && 
                el.Element("Position").Element("Name") != null &&
                el.Element("Position").Element("Name").Value != "N/A")
            {
                str.Append(el.Element("Position").Element("Name").Value);
            }

            // Example: qualifiers "Front" and "Upper" with position "Left" give "Front - Upper -
            // Left"; without a position the trailing " - " is trimmed, giving "Front - Upper".
            return str.ToString().TrimEnd(new char[] { ' ', '-' }).CleanupHtmlChars();
        }

        // Spec/?/UnitOfMeasure/?/Value tags

        public static String GetSpecUnit(this XElement el)
        {
            return el.Element(UNIT_OF_MEASURE_TAG).Value.CleanupHtmlChars();
        }

        /// <summary>
        /// Chooses the display value: equal min and max give that value; different ones give a
        /// range such as "10-15"; otherwise Value; otherwise "min+ "; otherwise "&amp;le;max";
        /// otherwise "". MinValue, MaxValue and Value children are all required.
        /// </summary>
        public static String GetSpecValue(this XElement el)
        {
            
            String value = "";
            String min = el.Element("MinValue").Value;
            String max = el.Element("MaxValue").Value;
            String specVal = el.Element(VALUE_TAG).Value;

            if (!string.IsNullOrEmpty(min) && !string.IsNullOrEmpty(max))
            {
                if (min == max)
                {
                    value = min;
                }
                else
                {
                    value = min + "-" + max;
                }
            }
            else if (!string.IsNullOrEmpty(specVal))
            {
                value = specVal;
            }
            else if (!string.IsNullOrEmpty(min))
            {
               value = min + "+ ";
            }
            else if (!string.IsNullOrEmpty(max))
            {
                value = "&le;" + max;
            }

            return value;
            
        }
         
        // Notes XML Stuff

        public static String GetMaintSched(this XElement el)
        {
            // A non-blank Indicator replaces the whole interval text.
            if (!string.IsNullOrWhiteSpace(el.Element("Indicator").Value))
            {
                return el.Element("Indicator").Value;
            }
           
                // Example: FrequencyDescription "Every", 5000 miles, 8000 km and 6 months give
                // "Every 5,000 miles / 8,000 km / 6 mos".
                String maintSched = el.Element("FrequencyDescription").Value +  
                                          " " +
                                          el.Element("IntervalMile").Value.AddCommasToNumberString() +
                                         " miles / " + 
                                        el.Element("IntervalKilometer").Value.AddCommasToNumberString()+
                                         " km / " + 
                                        el.Element("IntervalMonth").Value.AddCommasToNumberString() +
                                         " mos";

                String hoursValue = el.Element("IntervalOperatingHours").Value;
                // Operating hours are added only when present and not "0".
                if(!string.IsNullOrWhiteSpace(hoursValue) && hoursValue != "0")
                {
                    maintSched = maintSched + 
                         " / " +
                       el.Element("IntervalOperatingHours").Value +
                         " operating hours";
                }

                return maintSched;
           
        }

        /// <summary>
        /// Joins each note's text with single spaces. The Notes element is required, but it may
        /// have no Note children, which gives "".
        /// </summary>
        public static String GetNotes(this XElement el)
        {
            var noteTexts = new List<String>();
            foreach (var n in el.Element("Notes").Elements("Note"))
            {
                noteTexts.Add(GetNoteText(n));
            }
            return String.Join(" ", noteTexts.Where(x => !string.IsNullOrWhiteSpace(x)));
        }

        private static String GetNoteText(this XElement el)
        {
            // Each note is cleaned and trimmed, then given a final period if it lacks one, so "Use
            // SAE 5W-30" becomes "Use SAE 5W-30.".
            String note = el.Element("Text").Value.CleanupHtmlChars().Trim();
            if (!note.EndsWith("."))
            {
                //Can't just use regex to look for space followed by any letter and replace with ". " as some of the notes contain spaces
                //between a letter and a number (like spec notes containing "quart (1.9 liter)".  So once again gotta do manual edits to XML :(
                note += ".";
            }
            return note;
        }

       
    }
}
