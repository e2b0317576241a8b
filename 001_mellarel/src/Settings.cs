using System;
using System.IO;
using System.Runtime.InteropServices;
using mellarel.WS;

namespace mellarel
{
    /// <summary>
    /// The host's settings, with the web service's address and keys and the folders this library writes to
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6C1E2B0F-4E7B-4C55-9B0E-51A7D63F2E11")]
    public class Settings : DotNetInterfaceUtilities.Settings, ISettings
    {
        private static readonly log4net.ILog log = Logger.GetLog(typeof(Settings));

        public string WSRootUrl { get; set; }
        public string PublicKey { get; set; }
        public string PrivateKey { get; set; }
        public bool UseCache { get; set; }
        public string TempPath { get; private set; }
        public string InsightPath { get; private set; }

        /// <summary>
        /// The folder of the XSLT files, beside this assembly
        /// </summary>
        public string XsltPath { get { return Path.Combine(Path.GetDirectoryName(typeof(Settings).Assembly.Location), "xslt"); } }

        public bool SetPaths(string dataPath, string tempPath, string insightPath, string cachePath)
        {
            try
            {
                DataPath = dataPath;
                TempPath = tempPath;
                InsightPath = insightPath;
                WSCache.CachePath = cachePath;
                Directory.CreateDirectory(tempPath);
                Directory.CreateDirectory(cachePath);
                return true;
            }
            catch (Exception ex)
            {
                log.Error(ex.Message + ex.StackTrace);
                return false;
            }
        }
    }
}
