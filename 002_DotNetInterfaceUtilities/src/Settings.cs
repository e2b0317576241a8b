using System.Runtime.InteropServices;

namespace DotNetInterfaceUtilities
{
    /// <summary>
    /// What DBAccess needs to connect to the shop's database
    /// </summary>
    [ComVisible(true)]
    public interface IDataBaseSettings
    {
        string DBServer { get; set; }
        string DBName { get; set; }
        string DBUser { get; set; }
        string DBPassword { get; set; }
    }

    /// <summary>
    /// The settings that the host program hands to the interfaces
    /// </summary>
    [ComVisible(true)]
    public class Settings : IDataBaseSettings
    {
        public string DataPath { get; set; }
        public string Title { get; set; }
        public int CenterX { get; set; }
        public int CenterY { get; set; }

        public string DBServer { get; set; }
        public string DBName { get; set; }
        public string DBUser { get; set; }
        public string DBPassword { get; set; }
    }
}
