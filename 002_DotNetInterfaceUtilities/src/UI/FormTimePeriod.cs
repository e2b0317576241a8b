using System;
using System.Windows.Forms;

namespace DotNetInterfaceUtilities.UI {
    /// <summary>
    /// Asks for a date range
    /// </summary>
    public partial class FormTimePeriod : Form {

        /// <summary>
        /// The first day of the range
        /// </summary>
        public DateTime StartDate { get { return dtpStart.Value; } }

        /// <summary>
        /// The last day of the range
        /// </summary>
        public DateTime EndDate { get { return dtpEnd.Value; } }

        /// <summary>
        /// The range starts a month ago and ends today
        /// </summary>
        public FormTimePeriod() {
            InitializeComponent();
            dtpStart.Value = DateTime.Today.AddMonths(-1);
            dtpEnd.Value = DateTime.Today;
        }
    }
}
