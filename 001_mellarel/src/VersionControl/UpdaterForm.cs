/*
 * Shows the installed version, latest version and expiry date in a prompt and, on request,
 * downloads the latest installer into the user's temp folder. The four-argument constructor stores
 * the validity flag, the expiry date and both versions. OnLoad turns these into labels and picks a
 * status message. btnUpdate_Click starts an asynchronous download. Its progress handler feeds the
 * bar, and its completion handler sets DialogResult and closes the form.
 */
using System;
using System.Net;
using System.Windows.Forms;
using System.IO;

namespace mellarel.VersionControl
{
    public partial class UpdaterForm : Form
    {
        // the versions file, as downloaded into the Insight folder
        public const string SERVER_VERSIONS_FILENAME = "ServerVersions.txt";

        private static readonly log4net.ILog log = Logger.GetLog(typeof(UpdaterForm));

        private bool _isValid;
        private DateTime? _exprDate;
        private Version _installedVersion, _lastVersion;

        /// <summary>
        /// Set only when a download starts, so it stays null unless the button was clicked; with
        /// latest version 1.3 it becomes InsightSetup.1.3.exe, the name used both in the URL and
        /// for the temp file.
        /// </summary>
        public string UpdaterFilename { get; private set; }

        public UpdaterForm()
        {
            InitializeComponent();
        }

        public UpdaterForm(bool isValid, DateTime? exprDate, Version installedVersion, Version lastVersion)
        {
            InitializeComponent();

            // copy stuff
            _isValid = isValid;
            _exprDate = exprDate;
            _installedVersion = installedVersion;
            _lastVersion = lastVersion;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            lblAvailableVersion.Text = _lastVersion.ToString();
            lblInstalledVersion.Text = _installedVersion.ToString();
            lblExpiration.Text = _exprDate.HasValue ? _exprDate.Value.ToShortDateString() : "";

            // An invalid version gets the "Update Required" text with the button still enabled. A
            // valid version at or above the latest hides the button. Otherwise the message depends
            // on whether an expiry date exists.
            if (_isValid)
            {
                // Version.CompareTo orders component by component, so installed 1.2.5 against
                // latest 1.3 gives a negative result and takes the update branch.
                if (_installedVersion.CompareTo(_lastVersion) >= 0)
                {
                    btnUpdate.Visible = btnUpdate.Enabled = false;
                    Text = "No update available.";
                    lblStatus.Text = "You are on the latest available version.  No update is available for download.";
                }
                else
                {
                    // SetTickingMessage reads _exprDate.Value, so it is reached only when a date
                    // is present.
                    if (_exprDate.HasValue)
                        SetTickingMessage();
                    else
                        lblStatus.Text = "Your version is not currently set to expire, but an update is available.";
                }
            }
            else
            {
                Text = "Update Required!";
                lblStatus.Text = "Your version is expired and must be updated to continue operating.";
            }
        }


        /// <summary>
        /// Sets the status label for alert users to update their expired releases.
        /// </summary>
        private void SetTickingMessage()
        {
            string dateMsg = "";
            // OnLoad calls this only on the valid branch; if _isValid were false the sentence
            // would simply omit the date clause.
            if (_isValid)
            {
                // Whole days to expiry, truncated toward zero; an expiry three days ahead gives 3
                // and reads "which is in 3 days,", while zero or a past date reads as today.
                int dtDiff = (int)(_exprDate.Value - DateTime.Today).TotalDays;

                dateMsg = " after " + _exprDate.Value.ToShortDateString();

                if (dtDiff < 1)
                    dateMsg += ", which is today,";
                else if (dtDiff == 1)
                    dateMsg += ", which is tomorrow,";
                else
                    dateMsg += ", which is in " + dtDiff + " days,";
                
            }

            string status = "Your installed version is outdated. To continue operating" + dateMsg + " you will need to update.";

            lblStatus.Text = status;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            lblDownloading.Visible = true;
            lblDownloadingStatus.Text = "0 of 0 bytes received.";
            lblDownloadingStatus.Visible = true;

            Application.EnableVisualStyles();

            // show progress bar
            pbDownloading.Visible = true;

            UpdaterFilename = "InsightSetup." + _lastVersion + ".exe";

            // Start the download.
            WebClient client = new WebClient();
            client.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
            // The file is written to the temp folder under UpdaterFilename; the call returns at
            // once and the two handlers above report progress and completion.
            client.DownloadFileAsync(new Uri("http://updates.example/UserFiles/" + UpdaterFilename), Path.Combine(Path.GetTempPath(), UpdaterFilename));
        }


        /// <summary>
        /// Display the progress of the update file download.
        /// </summary>
        private void client_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            // When the server gives no length, TotalBytesToReceive is -1 and the percentage has no
            // meaning, so the bar and label are left unchanged.
            if (e.TotalBytesToReceive > 0)
            {
                pbDownloading.Value = e.ProgressPercentage;
                lblDownloadingStatus.Text = e.BytesReceived.ToString() + " of " + e.TotalBytesToReceive.ToString() + " bytes received.";
            }
        }

        /// <summary>
        /// Close the window and return results of the current download.
        /// </summary>
        private void client_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            // A cancelled or failed download returns Cancel, and only an actual error is logged
            // and shown; success returns Yes, which a caller can pair with UpdaterFilename.
            if (e.Cancelled || e.Error != null)
            {
                DialogResult = DialogResult.Cancel;
                if (e.Error != null)
                {
                    log.Error(e.Error.Message + e.Error.StackTrace);
                    MessageBox.Show("Download failed: " + e.Error.Message);
                }
            }
            else
                DialogResult = DialogResult.Yes;

            Close();
        }
    }
}
