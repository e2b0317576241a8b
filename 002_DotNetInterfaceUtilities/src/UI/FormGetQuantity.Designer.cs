namespace DotNetInterfaceUtilities.UI {

    /// <summary>
    /// Represents the design of the quantity form
    /// </summary>
    public partial class FormGetQuantity {

        /// <summary>
        /// The quantity
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudQty;

        /// <summary>
        /// Caption of the quantity
        /// </summary>
        private System.Windows.Forms.Label lblQty;

        /// <summary>
        /// Accepts the quantity
        /// </summary>
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Leaves the quantity as it was
        /// </summary>
        private System.Windows.Forms.Button btnCancel;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent() {
            this.nudQty = new System.Windows.Forms.NumericUpDown();
            this.lblQty = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudQty)).BeginInit();
            this.SuspendLayout();
            // 
            // lblQty
            // 
            this.lblQty.AutoSize = true;
            this.lblQty.Location = new System.Drawing.Point(12, 16);
            this.lblQty.Name = "lblQty";
            this.lblQty.Text = "Quantity:";
            // 
            // nudQty
            // 
            this.nudQty.DecimalPlaces = 2;
            this.nudQty.Location = new System.Drawing.Point(80, 12);
            this.nudQty.Minimum = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nudQty.Name = "nudQty";
            this.nudQty.Size = new System.Drawing.Size(100, 20);
            this.nudQty.TabIndex = 0;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(24, 48);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(105, 48);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            // 
            // FormGetQuantity
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(204, 84);
            this.Controls.Add(this.lblQty);
            this.Controls.Add(this.nudQty);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormGetQuantity";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Quantity";
            ((System.ComponentModel.ISupportInitialize)(this.nudQty)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
