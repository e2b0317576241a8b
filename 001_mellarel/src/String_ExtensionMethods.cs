using System;

namespace mellarel
{
    public static class String_ExtensionMethods
    {
        public static String AddCommasToNumberString(this String input)
        {
            Decimal num;
            if (Decimal.TryParse(input, out num))
            {
                if (num % 1 == 0)
                {
                    return string.Format("{0:n0}", num);
                }
                return string.Format("{0:n2}", num);
            }
            return input ?? "";
        }

        public static String CleanupHtmlChars(this String input)
        {
            if (string.IsNullOrWhiteSpace(input))
            {
                return "";
            }
         
            return  input.Replace('\u201D', '"') //Replaces Unicode key name instead of typing a character that might be typed and seen differently across different editors.
                        .Replace("®", "&reg;")
                        .Replace("÷", "&divide;")
                        .Replace("°", "&deg;")
                        .Replace("&", "&amp;"); //this needs to stay as the last replacement, Else degrees symbol messed up.  Probably a better way to handle this
        }
    }
}
