using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using mellarel.VersionControl;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The version check against the update server stand-in, reached through http_proxy (test.sh sets it for this class,
    /// in a process of its own). Every version that the stand-in lists has expired.
    /// </summary>
    public class UpdateCheckerTests : IDisposable
    {
        /// <summary>
        /// Taking the port from http_proxy makes requests sent through the proxy reach this server.
        /// </summary>
        private readonly UpdateServer.Server server = new UpdateServer.Server(new Uri(Environment.GetEnvironmentVariable("http_proxy") ?? "http://127.0.0.1:8650").Port);
        private readonly UpdateChecker checker = new UpdateChecker();
        private readonly string insightDir = Path.Combine(Path.GetTempPath(), "insight-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The constructor deletes this file, so each test starts without a setup file in the temp
        /// folder.
        /// </summary>
        private readonly string setupFile = Path.Combine(Path.GetTempPath(), "InsightSetup.2.5.0.3.exe");
        private string status, installed, expiration, available;

        public UpdateCheckerTests()
        {
            Directory.CreateDirectory(insightDir);
            File.Delete(setupFile);
            server.Start();
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Wraps an answer so the window's labels are read first. The status joins title and label,
        /// as in "Update Required!: Your version is expired…".
        /// </summary>
        private Action<Form> Read(Action<Form> then)
        {
            return f =>
            {
                status = f.Text + ": " + Ui.Field<Label>(f, "lblStatus").Text;
                installed = Ui.Field<Label>(f, "lblInstalledVersion").Text;
                expiration = Ui.Field<Label>(f, "lblExpiration").Text;
                available = Ui.Field<Label>(f, "lblAvailableVersion").Text;
                then(f);
            };
        }

        /// <summary>
        /// BeginInvoke posts the click to the dialog's own message loop instead of running it
        /// inside the answering timer's tick.
        /// </summary>
        private static Action<Form> Download()
        {
            return f => f.BeginInvoke(new Action(() => Ui.Field<Button>(f, "btnUpdate").PerformClick()));
        }

        [Theory]
        [InlineData("2.4.0.9", "01/15/2025")]
        [InlineData("3.0.0.0", "")]
        public void AnExpiredOrUnlistedVersionMustUpdate(string version, string expired)
        {
            Ui.Answering(() => checker.CheckVersion(version, insightDir, false), Read(Ui.Answer(DialogResult.Cancel)));
            Assert.Equal("Update Required!: Your version is expired and must be updated to continue operating.", status);
            Assert.Equal(new[] { version, expired, "2.5.0.3" }, new[] { installed, expiration, available });
            Assert.False(checker.ShouldAllowContinue());
            Assert.False(checker.ShouldLaunchUpdater());
            // After a cancel, no server-versions file is written to the program folder.
            Assert.False(File.Exists(Path.Combine(insightDir, UpdaterForm.SERVER_VERSIONS_FILENAME)));
        }

        [Fact]
        public void DownloadAndUpdateFetchesTheNewestSetup()
        {
            Ui.Answering(() => checker.CheckVersion("2.5.0.3", insightDir, false), Read(Download()));
            Assert.False(checker.ShouldAllowContinue());
            Assert.True(checker.ShouldLaunchUpdater());
            Assert.Equal("InsightSetup.2.5.0.3.exe", checker.GetUpdaterFilename());
            // The downloaded setup must be exactly 65536 bytes.
            Assert.Equal(65536, new FileInfo(Path.Combine(checker.GetUpdaterPath(), checker.GetUpdaterFilename())).Length);
        }

        [Fact]
        public void AFailedDownloadSaysSo()
        {
            // The server is stopped inside the answer, just before the click, so the download
            // fails. The message box that follows is answered with OK.
            Ui.Answering(() => checker.CheckVersion("2.5.0.3", insightDir, false), Read(f => { server.Stop(); Download()(f); }), Ui.Answer(DialogResult.OK));
            Assert.StartsWith("Download failed: ", Ui.Messages.Last());
            Assert.False(checker.ShouldLaunchUpdater());
            Assert.False(checker.ShouldAllowContinue());
        }

        [Fact]
        public void WithoutTheServerTheCheckFailsClosed()
        {
            // With the server stopped before the check, only a message box appears, and no updater
            // file is chosen.
            server.Stop();
            Ui.Answering(() => checker.CheckVersion("2.5.0.3", insightDir, false), Ui.Answer(DialogResult.OK));
            Assert.Equal("Unable to perform version check.  Insight will now exit.", Ui.Messages.Last());
            Assert.False(checker.ShouldAllowContinue());
            Assert.False(checker.ShouldLaunchUpdater());
            Assert.Equal("", checker.GetUpdaterFilename());
        }

        [Fact]
        public void TheWaitingFormShowsUntilClosed()
        {
            checker.DisplayWaitingForm();
            Ui.Pump(() => Application.OpenForms.OfType<DotNetInterfaceUtilities.UI.WaitingForm>().Any(f => f.Visible));
            checker.CloseWaitingForm();
            Ui.Pump(() => !Application.OpenForms.OfType<DotNetInterfaceUtilities.UI.WaitingForm>().Any());

            // closed as soon as it is asked for: it does not stay
            checker.DisplayWaitingForm();
            checker.CloseWaitingForm();
            DateTime end = DateTime.Now.AddSeconds(3);
            Ui.Pump(() => DateTime.Now > end);
            Assert.DoesNotContain(Application.OpenForms.OfType<DotNetInterfaceUtilities.UI.WaitingForm>(), f => f.Visible);
        }
    }
}
