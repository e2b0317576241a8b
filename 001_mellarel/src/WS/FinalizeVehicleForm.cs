/*
 * Shows a dialog for choosing one vehicle among candidates that share year and make. The title
 * lists every field the candidates share, and each vehicle builds its own FinalizationDescription
 * from flags marking which fields differ. The caller reads SelectedIndex after Done closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace mellarel.WS
{
    public class FinalizeVehicleForm : Form
    {
        private System.ComponentModel.IContainer components;
        private ComboBox cmboMotorVehicle;
        private Button btnDone;

        /// <summary>
        /// Index into the list passed to the constructor; stays 0 unless the user commits a
        /// different choice.
        /// </summary>
        public int SelectedIndex { get; private set; }

        public FinalizeVehicleForm(List<MotorVehicle> vehicles)
        {
            InitializeComponent();
            InitTitleAndDataSource(vehicles);
        }

        /// <summary>
        /// Expects a non-empty list, since the title's shared details are all read from
        /// vehicles[0].
        /// </summary>
        private void InitTitleAndDataSource(List<MotorVehicle> vehicles)
        {
            this.Text = "                                   " + vehicles[0].Year + " " + vehicles[0].Make.Description;

            var uniqueModelIds = vehicles.Select(v => v.Model.Id).Distinct().Count();
            var uniqueSubmodelIds = vehicles.Select(v => v.SubModel.Id).Distinct().Count();
            var uniqueEngineIds = vehicles.Select(v => v.Engine.Id).Distinct().Count();
            var uniqueCountryIds = vehicles.Select(v => v.Country.Id).Distinct().Count();

            // A field counts as not defined when the candidates carry more than one distinct id
            // for it; for example, three vehicles with one model id and two engine ids put the
            // model in the title and leave the engine to each entry.
            var modelNotDefined = uniqueModelIds > 1;
            var submodelNotDefined = uniqueSubmodelIds > 1;
            var engineNotDefined = uniqueEngineIds > 1;
            var countryNotDefined = uniqueCountryIds > 1;

            if (!modelNotDefined)
            {
                this.Text = this.Text + " " + vehicles[0].Model.Description;
            }

            if (!submodelNotDefined)
            {
                this.Text = this.Text + " " + vehicles[0].SubModel.Description;
            }

            if (!engineNotDefined)
            {
                this.Text = this.Text + "       " + vehicles[0].Engine.Description;
            }

            // Every vehicle's description must be set before binding, because the combo box reads
            // FinalizationDescription as it fills.
            foreach (var vehicle in vehicles)
            {
                vehicle.SetFinalizationDescription(modelNotDefined, submodelNotDefined, engineNotDefined, countryNotDefined);
            }

            cmboMotorVehicle.DisplayMember = "FinalizationDescription";
            cmboMotorVehicle.DataSource = vehicles;
        }

        private void FinalizeVehicleForm_Load(object sender, EventArgs e)
        {
            cmboMotorVehicle.DroppedDown = true;
        }

        private void btnDone_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void cmboMotorVehicle_SelectionChangeCommitted(object sender, EventArgs e)
        {
            SelectedIndex = cmboMotorVehicle.SelectedIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cmboMotorVehicle = new ComboBox();
            this.btnDone = new Button();
            this.SuspendLayout();
            // 
            // cmboMotorVehicle
            // 
            this.cmboMotorVehicle.FormattingEnabled = true;
            this.cmboMotorVehicle.Location = new System.Drawing.Point(12, 23);
            this.cmboMotorVehicle.Name = "cmboMotorVehicle";
            this.cmboMotorVehicle.Size = new System.Drawing.Size(431, 21);
            this.cmboMotorVehicle.TabIndex = 0;
            this.cmboMotorVehicle.SelectionChangeCommitted += new EventHandler(this.cmboMotorVehicle_SelectionChangeCommitted);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(368, 69);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 1;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new EventHandler(this.btnDone_Click);
            // 
            // FinalizeVehicleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(455, 104);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.cmboMotorVehicle);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "FinalizeVehicleForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Vehicle Selection";
            this.Load += new EventHandler(this.FinalizeVehicleForm_Load);
            this.ResumeLayout(false);
        }
    }
}
