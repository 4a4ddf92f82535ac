namespace Core.Downloader
{
    partial class FrmMain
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
            this.btnDownload = new System.Windows.Forms.Button();
            this.pBar = new System.Windows.Forms.ProgressBar();
            this.worker = new System.ComponentModel.BackgroundWorker();
            this.console = new UILibrary.ShellControl();
            this.label2 = new System.Windows.Forms.Label();
            this.txtLinkDownload = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.chươngTrìnhToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MiSaveConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.MiAboutUs = new System.Windows.Forms.ToolStripMenuItem();
            this.MiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.chkAutoStart = new System.Windows.Forms.CheckBox();
            this.chkNew = new System.Windows.Forms.CheckBox();
            this.txtFileExe = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(528, 29);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(101, 23);
            this.btnDownload.TabIndex = 12;
            this.btnDownload.Text = "Tải bản cập nhật";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.BtnDownload_Click);
            // 
            // pBar
            // 
            this.pBar.Location = new System.Drawing.Point(12, 80);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(617, 23);
            this.pBar.TabIndex = 11;
            // 
            // worker
            // 
            this.worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.Worker_DoWork);
            // 
            // console
            // 
            this.console.Location = new System.Drawing.Point(12, 112);
            this.console.Name = "console";
            this.console.Prompt = "S: ";
            this.console.ShellTextBackColor = System.Drawing.Color.Black;
            this.console.ShellTextFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.console.ShellTextForeColor = System.Drawing.Color.LawnGreen;
            this.console.Size = new System.Drawing.Size(616, 245);
            this.console.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(38, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Server";
            // 
            // txtLinkDownload
            // 
            this.txtLinkDownload.Location = new System.Drawing.Point(67, 31);
            this.txtLinkDownload.Name = "txtLinkDownload";
            this.txtLinkDownload.Size = new System.Drawing.Size(351, 20);
            this.txtLinkDownload.TabIndex = 15;
            this.txtLinkDownload.Tag = "LinkDowload";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.chươngTrìnhToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(640, 24);
            this.menuStrip1.TabIndex = 17;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // chươngTrìnhToolStripMenuItem
            // 
            this.chươngTrìnhToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MiSaveConfig,
            this.MiAboutUs,
            this.MiExit});
            this.chươngTrìnhToolStripMenuItem.Name = "chươngTrìnhToolStripMenuItem";
            this.chươngTrìnhToolStripMenuItem.Size = new System.Drawing.Size(90, 20);
            this.chươngTrìnhToolStripMenuItem.Text = "Chương trình";
            // 
            // MiSaveConfig
            // 
            this.MiSaveConfig.Name = "MiSaveConfig";
            this.MiSaveConfig.Size = new System.Drawing.Size(143, 22);
            this.MiSaveConfig.Text = "Lưu cấu hình";
            this.MiSaveConfig.Click += new System.EventHandler(this.MiSaveConfig_Click);
            // 
            // MiAboutUs
            // 
            this.MiAboutUs.Name = "MiAboutUs";
            this.MiAboutUs.Size = new System.Drawing.Size(143, 22);
            this.MiAboutUs.Text = "Giới thiệu";
            this.MiAboutUs.Click += new System.EventHandler(this.MiAboutUs_Click);
            // 
            // MiExit
            // 
            this.MiExit.Name = "MiExit";
            this.MiExit.Size = new System.Drawing.Size(143, 22);
            this.MiExit.Text = "Thoát";
            this.MiExit.Click += new System.EventHandler(this.MiExit_Click);
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Location = new System.Drawing.Point(424, 59);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(204, 17);
            this.chkAutoStart.TabIndex = 18;
            this.chkAutoStart.Tag = "AutoStart";
            this.chkAutoStart.Text = "Tải bản cập nhật khi bật chương trình";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            // 
            // chkNew
            // 
            this.chkNew.AutoSize = true;
            this.chkNew.Location = new System.Drawing.Point(424, 33);
            this.chkNew.Name = "chkNew";
            this.chkNew.Size = new System.Drawing.Size(60, 17);
            this.chkNew.TabIndex = 19;
            this.chkNew.Tag = "";
            this.chkNew.Text = "Tải mới";
            this.chkNew.UseVisualStyleBackColor = true;
            this.chkNew.CheckedChanged += new System.EventHandler(this.ChkNew_CheckedChanged);
            // 
            // txtFileExe
            // 
            this.txtFileExe.Location = new System.Drawing.Point(67, 57);
            this.txtFileExe.Name = "txtFileExe";
            this.txtFileExe.Size = new System.Drawing.Size(351, 20);
            this.txtFileExe.TabIndex = 20;
            this.txtFileExe.Tag = "FileExe";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(49, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "File chạy";
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 366);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFileExe);
            this.Controls.Add(this.chkNew);
            this.Controls.Add(this.chkAutoStart);
            this.Controls.Add(this.txtLinkDownload);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.pBar);
            this.Controls.Add(this.console);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XYZ - Cập nhật phần mềm client";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.ProgressBar pBar;
        private System.ComponentModel.BackgroundWorker worker;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtLinkDownload;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem chươngTrìnhToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem MiSaveConfig;
        private System.Windows.Forms.ToolStripMenuItem MiAboutUs;
        private System.Windows.Forms.ToolStripMenuItem MiExit;
        private System.Windows.Forms.CheckBox chkAutoStart;
        private System.Windows.Forms.CheckBox chkNew;
        private System.Windows.Forms.TextBox txtFileExe;
        private System.Windows.Forms.Label label1;
    }
}
