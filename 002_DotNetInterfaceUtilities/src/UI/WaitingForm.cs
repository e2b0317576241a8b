using System.Windows.Forms;

namespace DotNetInterfaceUtilities.UI {
    /// <summary>
    /// Tells the user to wait while work goes on
    /// </summary>
    public class WaitingForm : Form {

        /// <summary>
        /// Builds the form: a message over a running progress bar
        /// </summary>
        public WaitingForm() {
            var lblWait = new Label { Text = "Please wait...", AutoSize = true, Location = new System.Drawing.Point(12, 12) };
            var pbWait = new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(236, 16) };
            Controls.Add(lblWait);
            Controls.Add(pbWait);
            ClientSize = new System.Drawing.Size(260, 64);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Please Wait";
        }
    }
}
