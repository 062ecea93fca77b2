/*
 * A fixed-size dialog showing the program's name and a short description. OK is the accept button,
 * so both a click and the Enter key close the window.
 */
using System;
using System.Windows.Forms;

namespace Recorder
{
    /// <summary>
    /// About window: names the program and what it does.
    /// </summary>
    public class About : Form
    {
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelText;
        private System.Windows.Forms.Button OK;
        private System.ComponentModel.IContainer components = null;

        public About()
        {
            InitializeComponent();
        }

        private void OK_Click(object sender, EventArgs e)  //Closes the About window
        {
            this.Close();
        }

        /// <summary>
        /// components is released only on an explicit Dispose and not from a finalizer;
        /// base.Dispose then frees the window and its labels and button.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.labelName = new System.Windows.Forms.Label();
            this.labelText = new System.Windows.Forms.Label();
            this.OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.labelName.Location = new System.Drawing.Point(12, 12);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(140, 20);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Simple Recorder";
            // 
            // labelText
            // 
            this.labelText.Location = new System.Drawing.Point(12, 42);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(300, 45);
            this.labelText.TabIndex = 1;
            this.labelText.Text = "Records video and audio from a capture device to a WMV file, previews it while recording and plays recorded files.";
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(237, 95);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 2;
            this.OK.Text = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // About
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 130);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "About";
            this.Text = "About";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
