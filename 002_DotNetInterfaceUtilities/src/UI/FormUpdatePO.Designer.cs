namespace DotNetInterfaceUtilities.UI {

    /// <summary>
    /// Represents the design of the form to receive an ordered part
    /// </summary>
    public partial class FormUpdatePO {

        /// <summary>
        /// The part and its order
        /// </summary>
        private System.Windows.Forms.Label lblPart;

        /// <summary>
        /// Caption of the received quantity
        /// </summary>
        private System.Windows.Forms.Label lblReceivedQty;

        /// <summary>
        /// The quantity received
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudReceivedQty;

        /// <summary>
        /// Caption of the date of receipt
        /// </summary>
        private System.Windows.Forms.Label lblReceived;

        /// <summary>
        /// The date of receipt
        /// </summary>
        private System.Windows.Forms.DateTimePicker dtpReceived;

        /// <summary>
        /// Receives the part
        /// </summary>
        private System.Windows.Forms.Button btnReceive;

        /// <summary>
        /// Deletes the order
        /// </summary>
        private System.Windows.Forms.Button btnDelete;

        /// <summary>
        /// Leaves the order as it was
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent() {
            this.lblPart = new System.Windows.Forms.Label();
            this.lblReceivedQty = new System.Windows.Forms.Label();
            this.nudReceivedQty = new System.Windows.Forms.NumericUpDown();
            this.lblReceived = new System.Windows.Forms.Label();
            this.dtpReceived = new System.Windows.Forms.DateTimePicker();
            this.btnReceive = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudReceivedQty)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPart
            // 
            this.lblPart.Location = new System.Drawing.Point(12, 9);
            this.lblPart.Name = "lblPart";
            this.lblPart.Size = new System.Drawing.Size(300, 32);
            // 
            // lblReceivedQty
            // 
            this.lblReceivedQty.AutoSize = true;
            this.lblReceivedQty.Location = new System.Drawing.Point(12, 52);
            this.lblReceivedQty.Name = "lblReceivedQty";
            this.lblReceivedQty.Text = "Qty Received:";
            // 
            // nudReceivedQty
            // 
            this.nudReceivedQty.DecimalPlaces = 2;
            this.nudReceivedQty.Location = new System.Drawing.Point(110, 48);
            this.nudReceivedQty.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.nudReceivedQty.Name = "nudReceivedQty";
            this.nudReceivedQty.Size = new System.Drawing.Size(100, 20);
            this.nudReceivedQty.TabIndex = 0;
            // 
            // lblReceived
            // 
            this.lblReceived.AutoSize = true;
            this.lblReceived.Location = new System.Drawing.Point(12, 80);
            this.lblReceived.Name = "lblReceived";
            this.lblReceived.Text = "Date Of Receipt:";
            // 
            // dtpReceived
            // 
            this.dtpReceived.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpReceived.Location = new System.Drawing.Point(110, 76);
            this.dtpReceived.Name = "dtpReceived";
            this.dtpReceived.Size = new System.Drawing.Size(100, 20);
            this.dtpReceived.TabIndex = 1;
            // 
            // btnReceive
            // 
            this.btnReceive.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnReceive.Location = new System.Drawing.Point(75, 112);
            this.btnReceive.Name = "btnReceive";
            this.btnReceive.Size = new System.Drawing.Size(75, 23);
            this.btnReceive.TabIndex = 2;
            this.btnReceive.Text = "&Receive";
            this.btnReceive.Click += new System.EventHandler(this.btnReceive_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btnDelete.Location = new System.Drawing.Point(156, 112);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "&Delete";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(237, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "&Cancel";
            // 
            // FormUpdatePO
            // 
            this.AcceptButton = this.btnReceive;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(324, 148);
            this.Controls.Add(this.lblPart);
            this.Controls.Add(this.lblReceivedQty);
            this.Controls.Add(this.nudReceivedQty);
            this.Controls.Add(this.lblReceived);
            this.Controls.Add(this.dtpReceived);
            this.Controls.Add(this.btnReceive);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUpdatePO";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Receive Ordered Part";
            ((System.ComponentModel.ISupportInitialize)(this.nudReceivedQty)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
