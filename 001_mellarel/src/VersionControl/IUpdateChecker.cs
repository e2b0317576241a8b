using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace mellarel.VersionControl
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("0FCD04A7-1FE6-41A4-A282-195C54E17476")]
    public interface IUpdateChecker
    {
        void DisplayWaitingForm();
        void CloseWaitingForm();
        bool ShouldAllowContinue();
        bool ShouldLaunchUpdater();

        void CheckVersion(string currentVersion, string insightDir, bool forceDisplay);

        string GetUpdaterFilename();
        string GetUpdaterPath();
    }
}
