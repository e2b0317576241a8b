using System;
using log4net;

namespace mellarel
{
    /// <summary>
    /// The log of each class
    /// </summary>
    internal static class Logger
    {
        internal static ILog GetLog(Type type)
        {
            return LogManager.GetLogger(type);
        }
    }
}
