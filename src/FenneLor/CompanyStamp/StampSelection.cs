/*
 * A dialog with four radio buttons, No stamp and Stamp 1 to 3, that loads the current choice from
 * MainForm.staticVar and the saved settings and writes the new choice back to both on OK. Only the
 * OK handler writes, so closing it any other way changes nothing.
 */
using System;
using System.Windows.Forms;
using FenneLor.Properties;

namespace FenneLor.CompanyStamp
{
    /// <summary>
    /// Opened when MainForm's stamp box changes: prints no stamp or one of the three set up in
    /// StampSetup. Sets MainForm's UseStamp and Stamp1..3Selected and the settings SelectedStamp
    /// and Stamp1..3Selected, as the advanced batch print does for its CompanyStamp column.
    /// </summary>
    public class StampSelection : Form
    {
        private System.ComponentModel.IContainer components = null;

        private RadioButton rdoNone;
        private RadioButton rdoStamp1;
        private RadioButton rdoStamp2;
        private RadioButton rdoStamp3;
        private Button btnOk;

        public StampSelection()
        {
            InitializeComponent();
        }

        private void StampSelection_Load(object sender, EventArgs e)
        {
            bool useStamp = MainForm.staticVar.UseStamp;
            // A stamp radio is checked only when stamps are in use and its saved flag is true; the
            // radios share one parent, so if more than one flag is true the later assignment
            // unchecks the earlier.
            rdoStamp1.Checked = useStamp && (bool)Settings.Default["Stamp1Selected"];
            rdoStamp2.Checked = useStamp && (bool)Settings.Default["Stamp2Selected"];
            rdoStamp3.Checked = useStamp && (bool)Settings.Default["Stamp3Selected"];
            // No stamp is checked exactly when none of the three ended up checked, so one radio is
            // always on.
            rdoNone.Checked = !(rdoStamp1.Checked || rdoStamp2.Checked || rdoStamp3.Checked);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            MainForm main = MainForm.staticVar;
            main.UseStamp = !rdoNone.Checked;
            main.Stamp1Selected = rdoStamp1.Checked;
            main.Stamp2Selected = rdoStamp2.Checked;
            main.Stamp3Selected = rdoStamp3.Checked;

            // SelectedStamp changes only when a stamp is chosen; with No stamp it keeps its old
            // path and only UseStamp turns false.
            if (rdoStamp1.Checked) Settings.Default["SelectedStamp"] = Settings.Default["StampPath1"];
            if (rdoStamp2.Checked) Settings.Default["SelectedStamp"] = Settings.Default["StampPath2"];
            if (rdoStamp3.Checked) Settings.Default["SelectedStamp"] = Settings.Default["StampPath3"];
            Settings.Default["Stamp1Selected"] = main.Stamp1Selected;
            Settings.Default["Stamp2Selected"] = main.Stamp2Selected;
            Settings.Default["Stamp3Selected"] = main.Stamp3Selected;
            Settings.Default.Save();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.rdoNone = new System.Windows.Forms.RadioButton();
            this.rdoStamp1 = new System.Windows.Forms.RadioButton();
            this.rdoStamp2 = new System.Windows.Forms.RadioButton();
            this.rdoStamp3 = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // rdoNone
            //
            this.rdoNone.AutoSize = true;
            this.rdoNone.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rdoNone.Location = new System.Drawing.Point(15, 12);
            this.rdoNone.Name = "rdoNone";
            this.rdoNone.Size = new System.Drawing.Size(70, 19);
            this.rdoNone.TabIndex = 0;
            this.rdoNone.Text = "No stamp";
            this.rdoNone.UseVisualStyleBackColor = true;
            //
            // rdoStamp1
            //
            this.rdoStamp1.AutoSize = true;
            this.rdoStamp1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rdoStamp1.Location = new System.Drawing.Point(15, 37);
            this.rdoStamp1.Name = "rdoStamp1";
            this.rdoStamp1.Size = new System.Drawing.Size(70, 19);
            this.rdoStamp1.TabIndex = 1;
            this.rdoStamp1.Text = "Stamp 1";
            this.rdoStamp1.UseVisualStyleBackColor = true;
            //
            // rdoStamp2
            //
            this.rdoStamp2.AutoSize = true;
            this.rdoStamp2.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rdoStamp2.Location = new System.Drawing.Point(15, 62);
            this.rdoStamp2.Name = "rdoStamp2";
            this.rdoStamp2.Size = new System.Drawing.Size(70, 19);
            this.rdoStamp2.TabIndex = 2;
            this.rdoStamp2.Text = "Stamp 2";
            this.rdoStamp2.UseVisualStyleBackColor = true;
            //
            // rdoStamp3
            //
            this.rdoStamp3.AutoSize = true;
            this.rdoStamp3.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.rdoStamp3.Location = new System.Drawing.Point(15, 87);
            this.rdoStamp3.Name = "rdoStamp3";
            this.rdoStamp3.Size = new System.Drawing.Size(70, 19);
            this.rdoStamp3.TabIndex = 3;
            this.rdoStamp3.Text = "Stamp 3";
            this.rdoStamp3.UseVisualStyleBackColor = true;
            //
            // btnOk
            //
            this.btnOk.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.btnOk.Location = new System.Drawing.Point(117, 116);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(85, 28);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            //
            // StampSelection
            //
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(214, 156);
            this.Controls.Add(this.rdoNone);
            this.Controls.Add(this.rdoStamp1);
            this.Controls.Add(this.rdoStamp2);
            this.Controls.Add(this.rdoStamp3);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StampSelection";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Company Stamp";
            this.Load += new System.EventHandler(this.StampSelection_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
