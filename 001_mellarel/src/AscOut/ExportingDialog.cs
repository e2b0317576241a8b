using System.Windows.Forms;

namespace mellarel.AscOut
{
    /// <summary>
    /// Shown while an estimate is exported
    /// </summary>
    public class ExportingDialog : Form
    {
        public ExportingDialog()
        {
            Controls.Add(new Label { Text = "Exporting the estimate...", AutoSize = true, Location = new System.Drawing.Point(12, 12) });
            Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Location = new System.Drawing.Point(12, 36), Size = new System.Drawing.Size(236, 16) });
            ClientSize = new System.Drawing.Size(260, 64);
            ControlBox = false;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Exporting";
        }
    }
}
