using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using DotNetInterfaceUtilities;
using DotNetInterfaceUtilities.UI;

namespace mellarel.VersionControl
{
    // DANGER: do not change this interface without making an appropriate change
    // to Insight.frm
    [ClassInterface( ClassInterfaceType.None )]
    [ComSourceInterfaces( typeof( IUpdateCheckerEvents ) )]
    [Guid( "57AA3F20-4EC2-4CD4-BF59-47A37626C2E5" )]
    public class UpdateChecker : IUpdateChecker
    {
        private static readonly log4net.ILog log = Logger.GetLog( typeof( UpdateChecker ) );

        // DANGER: do not change this interface without making an appropriate change
        // to Insight.frm
        public const string INI_MAIN_SECTION = "Ixdera Insight";

        // DANGER: do not change this interface without making an appropriate change
        // to Insight.frm
        public const string INI_WARN_KEY = "LastUpdateWarnDate";

        // DANGER: do not change this interface without making an appropriate change
        // to Insight.frm
        public const string UPDATER_FILES_URL_PATH = "http://www.ixderaftp.example/UserFiles/";

        // DANGER: do not change this interface without making an appropriate change
        // to Insight.frm
        public const string SETUP_FILENAME_BASE = "InsightSetup.";


        // INI stuff
        private const string INI_FILENAME = "Insight.ini";

        // Warn about updates in this many days
        private const int WARN_DAYS = 7;

        // datetime format in version txt files
        private const string DATE_FORMAT = "MM-dd-yy";

        // updater form
        private UpdaterForm _updaterForm;

        // inputs version is valid or not
        private bool _isValid = false;

        // Full path to Insight.ini
        private string _iniFilename = INI_FILENAME;


        // waiting form, displayed while the updates are being downloaded
        private WaitingForm _waitingForm;

        // the task that makes and shows the waiting form
        private Task _waitingTask;


        /// <summary>
        /// Display waiting form
        /// </summary>
        public void DisplayWaitingForm()
        {
            _waitingTask = Task.Factory.StartNew(() =>
            {
                if (_waitingForm == null || _waitingForm.IsDisposed)
                {
                    _waitingForm = new WaitingForm();
                }

                if (_waitingForm.InvokeRequired)
                {
                    _waitingForm.Invoke(new Action(() => _waitingForm.ShowDialog()));
                }
                else
                {
                    _waitingForm.ShowDialog();
                    // closed: the next display makes a form of its own thread
                    _waitingForm.Dispose();
                }
            });
        }

        /// <summary>
        /// Close waiting form
        /// </summary>
        public void CloseWaitingForm()
        {
            // a form still to be shown is closed on its own thread once it is there
            while (_waitingTask != null && !_waitingTask.IsCompleted && (_waitingForm == null || !_waitingForm.IsHandleCreated))
            {
                System.Threading.Thread.Sleep(10);
            }

            if (_waitingForm == null)
            {
                return;
            }

            if (_waitingForm.InvokeRequired)
            {
                _waitingForm.Invoke(new Action(() => _waitingForm.Close()));
                _waitingTask.Wait();
            }
            else
            {
                _waitingForm.Close();
            }
        }

        /// <summary>
        /// Return true if current version is valid or the user wishes to be warned
        /// later
        /// </summary>
        /// <returns></returns>
        public bool ShouldAllowContinue()
        {
            return _isValid;
        }

        /// <summary>
        /// Return true if the filename returned by calling GetUpdaterFilename is
        /// not null or empty and the user wishes to run it
        /// </summary>
        /// <returns></returns>
        public bool ShouldLaunchUpdater()
        {
            return _updaterForm != null &&
                _updaterForm.DialogResult == DialogResult.Yes;
        }

        /// <summary>
        /// Filename of updater that should be launched
        /// </summary>
        /// <returns></returns>
        public string GetUpdaterFilename()
        {
            if (_updaterForm != null)
            {
                return _updaterForm.UpdaterFilename;
            }

            return "";
        }

        /// <summary>
        /// Full path to where updater should be saved to on local machine
        /// </summary>
        /// <returns></returns>
        public string GetUpdaterPath()
        {
            return Path.GetTempPath();
        }

        /// <summary>
        /// Check current version and display notification or warning if necessary
        /// </summary>
        /// <param name="currentVersion">Current version (e.g., "2.1.1.1")</param>
        /// <param name="insightDir">Path to local Insight installation directory</param>
        /// <param name="forceDisplay">Always display dialog, regardless of warned today</param>
        public void CheckVersion( string currentVersion, string insightDir, bool forceDisplay )
        {
            _updaterForm = null;
            _isValid = false;

            _iniFilename = Path.Combine( insightDir, INI_FILENAME );
            Version v = new Version( currentVersion );

            Dictionary<Version, string> versionDict = DownloadVersionsFile(
                currentVersion, insightDir );
            if ( versionDict == null )
            {
                return;
            }

            bool sendWarning = false;
            DateTime? validDate = null;

            // for each version in valid version list, ordered by version number
            foreach ( KeyValuePair<Version, string> kvp in versionDict.OrderBy(
                x => x.Key ) )
            {
                // look for a match - major and minor version match
                if ( IsVersionMatch( v, kvp.Key ) )
                {
                    // if the date is empty then the version is valid and no further
                    // action is required
                    if ( string.IsNullOrWhiteSpace( kvp.Value ) )
                    {
                        _isValid = true;
                        break;
                    }

                    // otherwise, parse the date
                    validDate = DateTime.ParseExact( kvp.Value, DATE_FORMAT,
                        CultureInfo.InvariantCulture );

                    // if the date is prior to today, the current version expires
                    if ( validDate.Value < DateTime.Today )
                    {
                        break;
                    }
                    // otherwise the current version is valid
                    else
                    {
                        _isValid = true;

                        // if that date is within the next WARN_DAYS today
                        // then warn the user; otherwise, do nothing
                        sendWarning = validDate.Value <= DateTime.Today.AddDays( WARN_DAYS );
                        break;
                    }
                }
            }

            if ( !_isValid )
            {
                _updaterForm = new UpdaterForm( _isValid, validDate, v,
                    versionDict.OrderBy( x => x.Key ).Last().Key );
                _updaterForm.ShowDialog();
            }
            else if ( forceDisplay || sendWarning && !AlreadyWarnedToday() )
            {
                _updaterForm = new UpdaterForm( _isValid, validDate, v,
                versionDict.OrderBy( x => x.Key ).Last().Key );
                _updaterForm.ShowDialog();

                // only warn user once per day
                RecordWarnedToday();
            }
        }


        /// <summary>
        /// Download the versions file from the server and return the contents of the
        /// file in a dictionary
        /// </summary>
        /// <param name="currentVersion"></param>
        /// <returns></returns>
        private Dictionary<Version, string> DownloadVersionsFile(
            string currentVersion, string insightDir )
        {
            // dict will hold the version number in the first column (System.Version)
            // and the date, if it has one, in the second column
            Dictionary<Version, string> d =
                new Dictionary<Version, string>();

            // put ServerVersions.txt in insightDir
            string serverVersionsFilename =
                Path.Combine( insightDir, UpdaterForm.SERVER_VERSIONS_FILENAME );

            try
            {
                using ( var wc = new WebClient() )
                {
                    wc.DownloadFile( UPDATER_FILES_URL_PATH + InsightVersions.FILENAME,
                        serverVersionsFilename );
                }
            }
            catch ( Exception exc )
            {
                log.Error( exc.Message + exc.StackTrace );
                CenteredMessageBox.Show(
                    "Unable to perform version check.  Insight will now exit.",
                    INI_MAIN_SECTION, MessageBoxButtons.OK,
                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1 );
                return null;
            }

            // read the file
            using ( StreamReader sr = new StreamReader( serverVersionsFilename ) )
            {
                while ( !sr.EndOfStream )
                {
                    // each line in the file is a valid version or a valid
                    // version and a date, separated by the pipe character
                    // e.g.,
                    //    2.3.2.4|07-22-14
                    // or just
                    //    2.3.2.5
                    string line = sr.ReadLine();
                    string[] parts = line.Split( '|' );

                    // convert the first element from a string to a version
                    Version v = new Version( parts[ 0 ] );

                    // if there are two parts in the file line
                    // and we do not already have the version as a key in the dict
                    if ( parts.Length == 2 && !d.ContainsKey( v ) )
                    {
                        // then just add both; there is no need to convert
                        // the date string to a DateTime at this point
                        d.Add( v, parts[ 1 ] );
                    }
                    // if there is one file in the line and we do not have the version
                    // as a key in the dict
                    else if ( parts.Length == 1 && !d.ContainsKey( v ) )
                    {
                        // then add it with an empty string for a date
                        // the second column of the dict should never be null
                        d.Add( v, "" );
                    }
                }
            }

            File.Delete( serverVersionsFilename );
            return d;
        }





        /// <summary>
        /// Record the current date and time in the INI file
        /// </summary>
        private void RecordWarnedToday()
        {
            IniFileReader iniFileReader = new IniFileReader( _iniFilename );
            iniFileReader.WriteSetting( INI_MAIN_SECTION,
                INI_WARN_KEY, DateTime.Today.ToShortDateString() );
        }

        /// <summary>
        /// Determine if we already warned user today
        /// </summary>
        /// <returns>
        /// True if the update checker has already warned the user today
        /// </returns>
        private bool AlreadyWarnedToday()
        {
            IniFileReader iniFileReader = new IniFileReader( _iniFilename );
            string warnDate = iniFileReader.ReadSetting( INI_MAIN_SECTION,
                INI_WARN_KEY, "" );

            return warnDate == DateTime.Today.ToShortDateString();
        }

        /// <summary>
        /// Determine if the version number is the same besides the revision number
        /// </summary>
        /// <param name="curVersion"></param>
        /// <param name="validVersion"></param>
        /// <returns></returns>
        private bool IsVersionMatch( Version curVersion, Version validVersion )
        {
            return curVersion.Major == validVersion.Major &&
                curVersion.Minor == validVersion.Minor;
        }
    }
}
