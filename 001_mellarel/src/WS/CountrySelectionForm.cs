/*
 * Shows a country list in a combo box that opens on load; the caller reads SelectedIndex, an index
 * into the list given, after Done closes the dialog.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace mellarel.WS
{
    public class CountrySelectionForm : Form
    {
        private System.ComponentModel.IContainer components;
        private ComboBox cmboCountries;
        private Button btnDone;

        public int SelectedIndex { get; private set; }

        public CountrySelectionForm(List<Country> countries)
        {
            InitializeComponent();

            cmboCountries.DisplayMember = "Description";
            cmboCountries.DataSource = countries;
        }

        private void CountrySelectionForm_Load(object sender, System.EventArgs e)
        {
            // Opens the list at once so the user can pick without first clicking the box.
            cmboCountries.DroppedDown = true;
        }

        /// <summary>
        /// This event fires on changes made by code as well as user picks, so every change of index
        /// is recorded.
        /// </summary>
        private void cmboCountries_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            SelectedIndex = cmboCountries.SelectedIndex;
        }

        private void btnDone_Click(object sender, System.EventArgs e)
        {
            this.Close();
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
            this.cmboCountries = new ComboBox();
            this.btnDone = new Button();
            this.SuspendLayout();
            // 
            // cmboCountries
            // 
            this.cmboCountries.FormattingEnabled = true;
            this.cmboCountries.Location = new System.Drawing.Point(12, 23);
            this.cmboCountries.Name = "cmboCountries";
            this.cmboCountries.Size = new System.Drawing.Size(285, 21);
            this.cmboCountries.TabIndex = 0;
            this.cmboCountries.SelectedIndexChanged += new System.EventHandler(this.cmboCountries_SelectedIndexChanged);
            // 
            // btnDone
            // 
            this.btnDone.Location = new System.Drawing.Point(222, 66);
            this.btnDone.Name = "btnDone";
            this.btnDone.Size = new System.Drawing.Size(75, 23);
            this.btnDone.TabIndex = 1;
            this.btnDone.Text = "Done";
            this.btnDone.UseVisualStyleBackColor = true;
            this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
            // 
            // CountrySelectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(309, 104);
            this.Controls.Add(this.btnDone);
            this.Controls.Add(this.cmboCountries);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "CountrySelectionForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Country Selection";
            this.Load += new System.EventHandler(this.CountrySelectionForm_Load);
            this.ResumeLayout(false);
        }
    }
}
