namespace mellarel.WS
{
  partial class YMMSESelectionForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.btnSelectVehicleDone = new System.Windows.Forms.Button();
      this.cmboYear = new System.Windows.Forms.ComboBox();
      this.cmboMake = new System.Windows.Forms.ComboBox();
      this.cmboModel = new System.Windows.Forms.ComboBox();
      this.cmboEngine = new System.Windows.Forms.ComboBox();
      this.cmboSubModel = new System.Windows.Forms.ComboBox();
      this.cmboCountry = new System.Windows.Forms.ComboBox();
      this.SuspendLayout();
      // 
      // btnSelectVehicleDone
      // 
      this.btnSelectVehicleDone.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnSelectVehicleDone.Location = new System.Drawing.Point(604, 75);
      this.btnSelectVehicleDone.Name = "btnSelectVehicleDone";
      this.btnSelectVehicleDone.Size = new System.Drawing.Size(75, 23);
      this.btnSelectVehicleDone.TabIndex = 14;
      this.btnSelectVehicleDone.Text = "Done";
      this.btnSelectVehicleDone.UseVisualStyleBackColor = true;
      // 
      // cmboYear
      // 
      this.cmboYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboYear.Enabled = false;
      this.cmboYear.FormattingEnabled = true;
      this.cmboYear.Location = new System.Drawing.Point(32, 24);
      this.cmboYear.MaxDropDownItems = 50;
      this.cmboYear.Name = "cmboYear";
      this.cmboYear.Size = new System.Drawing.Size(151, 21);
      this.cmboYear.TabIndex = 10;
      this.cmboYear.SelectionChangeCommitted += new System.EventHandler(this.cmboYear_SelectionChangeCommitted);
      // 
      // cmboMake
      // 
      this.cmboMake.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboMake.Enabled = false;
      this.cmboMake.FormattingEnabled = true;
      this.cmboMake.Location = new System.Drawing.Point(228, 24);
      this.cmboMake.MaxDropDownItems = 50;
      this.cmboMake.Name = "cmboMake";
      this.cmboMake.Size = new System.Drawing.Size(181, 21);
      this.cmboMake.TabIndex = 11;
      this.cmboMake.SelectionChangeCommitted += new System.EventHandler(this.cmboMake_SelectionChangeCommitted);
      // 
      // cmboModel
      // 
      this.cmboModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboModel.Enabled = false;
      this.cmboModel.FormattingEnabled = true;
      this.cmboModel.Location = new System.Drawing.Point(451, 24);
      this.cmboModel.MaxDropDownItems = 50;
      this.cmboModel.Name = "cmboModel";
      this.cmboModel.Size = new System.Drawing.Size(228, 21);
      this.cmboModel.TabIndex = 12;
      this.cmboModel.SelectionChangeCommitted += new System.EventHandler(this.cmboModel_SelectionChangeCommitted);
      // 
      // cmboEngine
      // 
      this.cmboEngine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboEngine.Enabled = false;
      this.cmboEngine.FormattingEnabled = true;
      this.cmboEngine.Location = new System.Drawing.Point(320, 75);
      this.cmboEngine.MaxDropDownItems = 50;
      this.cmboEngine.Name = "cmboEngine";
      this.cmboEngine.Size = new System.Drawing.Size(251, 21);
      this.cmboEngine.TabIndex = 13;
      this.cmboEngine.SelectionChangeCommitted += new System.EventHandler(this.cmboEngine_SelectionChangeCommitted);
      // 
      // cmboSubModel
      // 
      this.cmboSubModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboSubModel.Enabled = false;
      this.cmboSubModel.FormattingEnabled = true;
      this.cmboSubModel.Location = new System.Drawing.Point(32, 75);
      this.cmboSubModel.MaxDropDownItems = 50;
      this.cmboSubModel.Name = "cmboSubModel";
      this.cmboSubModel.Size = new System.Drawing.Size(251, 21);
      this.cmboSubModel.TabIndex = 15;
      this.cmboSubModel.SelectionChangeCommitted += new System.EventHandler(this.cmboSubModel_SelectionChangeCommitted);
      // 
      // cmboCountry
      // 
      this.cmboCountry.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmboCountry.Enabled = false;
      this.cmboCountry.FormattingEnabled = true;
      this.cmboCountry.Location = new System.Drawing.Point(32, 103);
      this.cmboCountry.MaxDropDownItems = 50;
      this.cmboCountry.Name = "cmboCountry";
      this.cmboCountry.Size = new System.Drawing.Size(251, 21);
      this.cmboCountry.TabIndex = 16;
      this.cmboCountry.Visible = false;
      this.cmboCountry.SelectionChangeCommitted += new System.EventHandler(this.cmboCountry_SelectionChangeCommitted);
      // 
      // YMMSESelectionForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(691, 136);
      this.Controls.Add(this.cmboCountry);
      this.Controls.Add(this.cmboSubModel);
      this.Controls.Add(this.btnSelectVehicleDone);
      this.Controls.Add(this.cmboYear);
      this.Controls.Add(this.cmboMake);
      this.Controls.Add(this.cmboModel);
      this.Controls.Add(this.cmboEngine);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "YMMSESelectionForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Vehicle Selection";
      this.Load += new System.EventHandler(this.YMMSESelectionForm_Load);
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Button btnSelectVehicleDone;
    private System.Windows.Forms.ComboBox cmboYear;
    private System.Windows.Forms.ComboBox cmboMake;
    private System.Windows.Forms.ComboBox cmboModel;
    private System.Windows.Forms.ComboBox cmboEngine;
    private System.Windows.Forms.ComboBox cmboSubModel;
    private System.Windows.Forms.ComboBox cmboCountry;
  }
}
