/*
 * Returns the deepest exception in an InnerException chain by recursing until one has no inner
 * exception; null input returns null.
 */
using System;

namespace mellarel
{
    public static class Exception_ExtensionMethods
    {
        public static Exception GetInnerMostException(this Exception ex)
        {
            if (ex == null)
            {
                return null;
            }

            if (ex.InnerException == null)
            {
                return ex;
            }

            return ex.InnerException.GetInnerMostException();
        }
    }
}
