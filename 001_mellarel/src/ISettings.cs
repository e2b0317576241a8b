/*
 * A dual COM settings interface: the database settings contract plus one call that sets four
 * folder paths and returns a bool.
 */
using System.Runtime.InteropServices;
using DotNetInterfaceUtilities;

namespace mellarel
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("C7DCD88B-FB16-4A55-A173-6D88C7378550")]
    public interface ISettings : IDataBaseSettings
    {
        bool SetPaths(string dataPath, string tempPath, string insightPath, string cachePath);
    }
}
