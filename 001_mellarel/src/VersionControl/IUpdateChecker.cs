/*
 * A dual COM interface for a version check: it takes a current version, a folder and a
 * forceDisplay flag, shows or closes a waiting form, answers whether to continue or to launch an
 * updater, and gives that updater's file name and path.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using log4net;

namespace mellarel.VersionControl
{
    /// <summary>
    /// The events of UpdateChecker: it raises none
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("3D5B8E41-7C2A-4F0E-9A61-0B8C4E2D7F93")]
    public interface IUpdateCheckerEvents
    {
    }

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
