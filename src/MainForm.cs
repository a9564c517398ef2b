/*
 * Collects a .pfx certificate and its password, a stamp type, PDF files and an output directory,
 * then signs the files on a BackgroundWorker while a modal progress form is shown. m_pdfCfg is
 * loaded at start and replaced by imports. The worker reads it, and its UpdateUrl is the endpoint
 * for the time, version and help services. Outcomes and failures appear as timestamped lines in
 * the read-only log box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace PdfSigner4JG
{
    public class MainForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        internal TextBox txtCert;
        internal TextBox txtPwd;
        internal ComboBox cmbType;
        internal ListBox lstFiles;
        internal TextBox txtOutDir;
        internal TextBox txtLog;
        private Button btnCert;
        private Button btnAddFile;
        private Button btnOutDir;
        internal Button btnSign;
        private Button btnImport;
        internal Button btnUpdate;
        internal Button btnHelp;
        private BackgroundWorker backgroundWorker1;
        internal PdfConfig m_pdfCfg = new PdfConfig();

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Places each control at fixed coordinates and wires the Click handlers and the worker
        /// events, so a renamed handler must be renamed here too.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCert = new System.Windows.Forms.TextBox();
            this.txtPwd = new System.Windows.Forms.TextBox();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.lstFiles = new System.Windows.Forms.ListBox();
            this.txtOutDir = new System.Windows.Forms.TextBox();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnCert = new System.Windows.Forms.Button();
            this.btnAddFile = new System.Windows.Forms.Button();
            this.btnOutDir = new System.Windows.Forms.Button();
            this.btnSign = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnHelp = new System.Windows.Forms.Button();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "证书文件：";
            // 
            // txtCert
            // 
            this.txtCert.Location = new System.Drawing.Point(90, 12);
            this.txtCert.Name = "txtCert";
            this.txtCert.Size = new System.Drawing.Size(360, 21);
            // 
            // btnCert
            // 
            this.btnCert.Location = new System.Drawing.Point(460, 10);
            this.btnCert.Name = "btnCert";
            this.btnCert.Size = new System.Drawing.Size(85, 23);
            this.btnCert.Text = "浏览...";
            this.btnCert.Click += new System.EventHandler(this.btnCert_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 45);
            this.label2.Name = "label2";
            this.label2.Text = "证书密码：";
            // 
            // txtPwd
            // 
            this.txtPwd.Location = new System.Drawing.Point(90, 42);
            this.txtPwd.Name = "txtPwd";
            this.txtPwd.PasswordChar = '*';
            this.txtPwd.Size = new System.Drawing.Size(160, 21);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(270, 45);
            this.label3.Name = "label3";
            this.label3.Text = "图章类型：";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Location = new System.Drawing.Point(345, 42);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(200, 20);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 75);
            this.label4.Name = "label4";
            this.label4.Text = "PDF文件：";
            // 
            // lstFiles
            // 
            this.lstFiles.Location = new System.Drawing.Point(90, 72);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.Size = new System.Drawing.Size(360, 82);
            // 
            // btnAddFile
            // 
            this.btnAddFile.Location = new System.Drawing.Point(460, 72);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(85, 23);
            this.btnAddFile.Text = "添加文件...";
            this.btnAddFile.Click += new System.EventHandler(this.btnAddFile_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 167);
            this.label5.Name = "label5";
            this.label5.Text = "输出目录：";
            // 
            // txtOutDir
            // 
            this.txtOutDir.Location = new System.Drawing.Point(90, 164);
            this.txtOutDir.Name = "txtOutDir";
            this.txtOutDir.Size = new System.Drawing.Size(360, 21);
            // 
            // btnOutDir
            // 
            this.btnOutDir.Location = new System.Drawing.Point(460, 162);
            this.btnOutDir.Name = "btnOutDir";
            this.btnOutDir.Size = new System.Drawing.Size(85, 23);
            this.btnOutDir.Text = "浏览...";
            this.btnOutDir.Click += new System.EventHandler(this.btnOutDir_Click);
            // 
            // btnSign
            // 
            this.btnSign.Location = new System.Drawing.Point(90, 198);
            this.btnSign.Name = "btnSign";
            this.btnSign.Size = new System.Drawing.Size(80, 25);
            this.btnSign.Text = "签章";
            this.btnSign.Click += new System.EventHandler(this.btnSign_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(180, 198);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(80, 25);
            this.btnImport.Text = "导入配置";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(270, 198);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(80, 25);
            this.btnUpdate.Text = "检查更新";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Location = new System.Drawing.Point(360, 198);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(80, 25);
            this.btnHelp.Text = "帮助";
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 235);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(533, 220);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 467);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCert);
            this.Controls.Add(this.btnCert);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtPwd);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lstFiles);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtOutDir);
            this.Controls.Add(this.btnOutDir);
            this.Controls.Add(this.btnSign);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.txtLog);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PDF电子签章";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public MainForm()
        {
            InitializeComponent();
            foreach (StampType t in Enum.GetValues(typeof(StampType)))
            {
                // 未知 is left out so it can never be chosen. With DropDownList only listed values
                // can be picked, and SelectedIndex 0 throws unless StampType has another member.
                if (t != StampType.未知)
                    cmbType.Items.Add(t);
            }
            cmbType.SelectedIndex = 0;
            // The config must load before the time call, because that call's endpoint is
            // UpdateUrl. An unreachable server only adds a log line and the window still opens.
            m_pdfCfg.LoadConfig();
            try
            {
                ServerTimeWS.GetServerTime ws = new ServerTimeWS.GetServerTime();
                ws.Url = m_pdfCfg.UpdateUrl;
                WriteLog("服务器时间：" + ws.GetTime());
            }
            catch (Exception ex)
            {
                WriteLog("无法连接服务器：" + ex.Message);
            }
        }

        private void WriteLog(string msg)
        {
            // AppendText needs the UI thread. The callers here are the constructor, the click
            // handlers and RunWorkerCompleted, which the worker raises back on the UI thread.
            txtLog.AppendText("[" + DateTime.Now.ToLongTimeString() + "]" + msg + Environment.NewLine);
        }

        private void btnCert_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "证书文件(*.pfx)|*.pfx";
            if (dlg.ShowDialog() == DialogResult.OK)
                txtCert.Text = dlg.FileName;
        }

        private void btnAddFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "PDF文件(*.pdf)|*.pdf";
            dlg.Multiselect = true;
            if (dlg.ShowDialog() == DialogResult.OK)
                lstFiles.Items.AddRange(dlg.FileNames);
        }

        private void btnOutDir_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
                txtOutDir.Text = dlg.SelectedPath;
        }

        private void btnSign_Click(object sender, EventArgs e)
        {
            // The checks stop at the first missing input and compare only with "", so a path of
            // spaces passes on. An empty password is accepted.
            if (lstFiles.Items.Count == 0)
            {
                WriteLog("请选择要签章的PDF文件");
                return;
            }
            if (txtCert.Text == "")
            {
                WriteLog("请选择证书文件");
                return;
            }
            if (txtOutDir.Text == "")
            {
                WriteLog("请选择输出目录");
                return;
            }
            X509Certificate2 cert;
            // Both loads share one try, so a wrong password or an unreadable file ends the click
            // with one log line before the worker starts.
            try
            {
                new Cert(txtCert.Text, txtPwd.Text, null, null, null);
                cert = new X509Certificate2(txtCert.Text, txtPwd.Text, X509KeyStorageFlags.Exportable);
            }
            catch (Exception ex)
            {
                WriteLog("证书读取失败：" + ex.Message);
                return;
            }
            // DoWork reads this array by index: 0 is the certificate, 1 a copied list of paths (so
            // the worker never touches the ListBox), 2 the output directory and 3 the stamp type
            // as int.
            backgroundWorker1.RunWorkerAsync(new object[] { cert, lstFiles.Items.Cast<string>().ToList(), txtOutDir.Text, (int)(StampType)cmbType.SelectedItem });
            new processfrm(backgroundWorker1).ShowDialog(this);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            object[] args = (object[])e.Argument;
            int count = 0;
            foreach (string file in (List<string>)args[1])
            {
                PDFSignHelper helper = new PDFSignHelper();
                // Each output keeps only the input's file name: C:\a\x.pdf goes to outDir\x.pdf,
                // so two inputs named x.pdf write one path. An exception stops the loop and
                // arrives as e.Error.
                count += helper.SignWithThisCertForAll((X509Certificate2)args[0], file, Path.Combine((string)args[2], Path.GetFileName(file)), txtLog, m_pdfCfg, (int)args[3]);
            }
            e.Result = count;
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is tested first because reading e.Result after a failed DoWork throws. For
            // example, 3 listed files with 2 signed logs 共3个文件，成功签章2个.
            if (e.Error != null)
                WriteLog("签章出错：" + e.Error.Message);
            else
                WriteLog("签章完成：共" + lstFiles.Items.Count + "个文件，成功签章" + e.Result + "个");
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "配置文件(*.xml)|*.xml";
            if (dlg.ShowDialog() == DialogResult.OK)
                ImportConfig(dlg.FileName);
        }

        internal void ImportConfig(string path)
        {
            try
            {
                // A successful import is saved with SaveConfig. A failure in either call reloads
                // with the no-argument LoadConfig used at startup, so m_pdfCfg is not left as the
                // failed call left it.
                m_pdfCfg.LoadConfig(path);
                m_pdfCfg.SaveConfig();
                WriteLog("导入配置成功：" + path);
            }
            catch (Exception ex)
            {
                m_pdfCfg.LoadConfig();
                WriteLog("导入配置失败：" + ex.Message);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                GetVersionWS.GetVersion ws = new GetVersionWS.GetVersion();
                ws.Url = m_pdfCfg.UpdateUrl;
                // The strings are joined with full-width commas. A null array makes string.Join
                // throw, which the catch logs as a connection failure.
                string[] ret = ws.GetVersionJG("JG", Application.ProductVersion, Application.ProductName, Environment.MachineName, 0);
                WriteLog("检查更新：当前版本" + Application.ProductVersion + "，服务器返回：" + string.Join("，", ret));
            }
            catch (Exception ex)
            {
                WriteLog("无法连接更新服务器：" + ex.Message);
            }
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                GetHelpFileWS.GetHelpFile ws = new GetHelpFileWS.GetHelpFile();
                ws.Url = m_pdfCfg.UpdateUrl;
                WriteLog("帮助文件：" + ws.GetHelpFile1("JG", Application.ProductVersion, Application.ProductName, Environment.MachineName));
            }
            catch (Exception ex)
            {
                WriteLog("无法连接更新服务器：" + ex.Message);
            }
        }
    }
}
