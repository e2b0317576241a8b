using System;
using System.Windows.Forms;

namespace DotNetInterfaceUtilities.UI {
    /// <summary>
    /// Receives an ordered part (OK) or deletes its order (No)
    /// </summary>
    public partial class FormUpdatePO : Form {

        /// <summary>
        /// The order as received
        /// </summary>
        public PartOrderDetail UpdatedPO { get; private set; }

        /// <summary>
        /// Shows the order to receive or delete
        /// </summary>
        /// <param name="order"></param>
        public FormUpdatePO(PartOrderDetail order) {
            InitializeComponent();
            lblPart.Text = order.PartNumber + "  " + order.Description + Environment.NewLine + "PO # " + order.PONumber + "  Qty " + order.Qty;
            nudReceivedQty.Value = order.Qty;
            dtpReceived.Value = DateTime.Now;
        }

        /// <summary>
        /// Handles the click event of the Receive button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReceive_Click(object sender, EventArgs e) {
            UpdatedPO = new PartOrderDetail { ReceivedQty = nudReceivedQty.Value, ReceivedDate = dtpReceived.Value, Status = 'R' };
        }
    }
}
