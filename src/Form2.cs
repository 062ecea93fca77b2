/*
 * A dialog whose only state is the text box. The constructor fills it, Browse overwrites it only
 * when the folder browser returns OK, and OK copies it as typed into the static Recorder.path and
 * over system.ini, then closes. The folder is never checked for existence here, so a missing
 * folder only shows up later, when a recording is started.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Recorder
{
    /// <summary>
    /// Save Path window: shows the folder recordings are saved to and lets the user choose another.
    /// OK sets Recorder.path and keeps the folder in system.ini for the next start.
    /// </summary>
    public class Form2 : Form
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Button Browse;
        private System.Windows.Forms.Button OK;
        private System.ComponentModel.IContainer components = null;

        public Form2(string path)
        {
            InitializeComponent();
            textBoxPath.Text = path;  //Shows the current save path
        }

        private void Browse_Click(object sender, EventArgs e)  //Provides Dialog box To Locate a folder
        {
            FolderBrowserDialog fb = new FolderBrowserDialog();
            // Opens the browser at the text currently in the box, so a path typed but not yet
            // saved is the starting point.
            fb.SelectedPath = textBoxPath.Text;
            if (DialogResult.OK == fb.ShowDialog())
            {
                // A cancelled browser leaves the typed text untouched.
                textBoxPath.Text = fb.SelectedPath;
            }
        }

        private void OK_Click(object sender, EventArgs e)  //Saves the chosen path
        {
            // Changes the folder for the running session at once; the file written next only
            // matters at the next start.
            Recorder.path = textBoxPath.Text;
            // Relative file name, so system.ini is written to the current working directory where
            // Recorder_Load reads its first line.
            File.WriteAllText("system.ini", textBoxPath.Text + Environment.NewLine);
            this.Close();
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.Browse = new System.Windows.Forms.Button();
            this.OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Save to:";
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(80, 12);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(300, 20);
            this.textBoxPath.TabIndex = 1;
            // 
            // Browse
            // 
            this.Browse.Location = new System.Drawing.Point(386, 10);
            this.Browse.Name = "Browse";
            this.Browse.Size = new System.Drawing.Size(75, 23);
            this.Browse.TabIndex = 2;
            this.Browse.Text = "Browse...";
            this.Browse.Click += new System.EventHandler(this.Browse_Click);
            // 
            // OK
            // 
            this.OK.Location = new System.Drawing.Point(386, 45);
            this.OK.Name = "OK";
            this.OK.Size = new System.Drawing.Size(75, 23);
            this.OK.TabIndex = 3;
            this.OK.Text = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // Form2
            // 
            this.AcceptButton = this.OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(473, 80);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxPath);
            this.Controls.Add(this.Browse);
            this.Controls.Add(this.OK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "Form2";
            this.Text = "Save Path";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
