/*
 * Borderless wait form with a loading picture and a text label, centred on its parent, that closes
 * itself when the BackgroundWorker given to its constructor finishes.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PdfSigner4JG
{
    public class processfrm : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel palLoading;
        private Label label22;
        private BackgroundWorker backgroundWorker1;
        private PictureBox pictureBox1;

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
            this.palLoading = new System.Windows.Forms.Panel();
            this.label22 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.palLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // palLoading
            // 
            this.palLoading.Controls.Add(this.pictureBox1);
            this.palLoading.Controls.Add(this.label22);
            this.palLoading.Location = new System.Drawing.Point(1, 0);
            this.palLoading.Name = "palLoading";
            this.palLoading.Size = new System.Drawing.Size(227, 100);
            this.palLoading.TabIndex = 22;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(30, 72);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(149, 12);
            this.label22.TabIndex = 0;
            this.label22.Text = "签章进行中，请稍后。。。";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::PdfSigner4JG.Properties.Resources.loading;
            this.pictureBox1.Location = new System.Drawing.Point(91, 23);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(39, 41);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // processfrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(229, 101);
            this.Controls.Add(this.palLoading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "processfrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "processfrm";
            this.palLoading.ResumeLayout(false);
            this.palLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Build this form before starting the worker: a completion raised before the subscription
        /// never reaches the form, which would then stay open.
        /// </summary>
        public processfrm(BackgroundWorker backgroundWorker1)
        {
            InitializeComponent();
            this.backgroundWorker1 = backgroundWorker1;

            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker1_RunWorkerCompleted);
        }

        void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // RunWorkerCompleted is raised whether the work succeeded, failed or was cancelled, so
            // the form closes in every case.
            this.Close();
        }

        void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

    }
}
