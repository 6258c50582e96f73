namespace GPRS_Utility
{
    partial class frmMain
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
            this.msMain = new System.Windows.Forms.MenuStrip();
            this.MFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MSave = new System.Windows.Forms.ToolStripMenuItem();
            this.MOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.dlgSave = new System.Windows.Forms.SaveFileDialog();
            this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
            this.ssMain = new System.Windows.Forms.StatusStrip();
            this.tsplblCmdStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspMainProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.lblPort = new System.Windows.Forms.Label();
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lblLogin = new System.Windows.Forms.Label();
            this.btnParameters = new System.Windows.Forms.Button();
            this.msMain.SuspendLayout();
            this.ssMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // msMain
            // 
            this.msMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MFile});
            this.msMain.Location = new System.Drawing.Point(0, 0);
            this.msMain.Name = "msMain";
            this.msMain.Size = new System.Drawing.Size(424, 24);
            this.msMain.TabIndex = 0;
            // 
            // MFile
            // 
            this.MFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MSave,
            this.MOpen});
            this.MFile.Enabled = false;
            this.MFile.Name = "MFile";
            this.MFile.Size = new System.Drawing.Size(64, 20);
            this.MFile.Text = "Data File";
            // 
            // MSave
            // 
            this.MSave.Name = "MSave";
            this.MSave.Size = new System.Drawing.Size(152, 22);
            this.MSave.Text = "Save...";
            this.MSave.Click += new System.EventHandler(this.MSave_Click);
            // 
            // MOpen
            // 
            this.MOpen.Name = "MOpen";
            this.MOpen.Size = new System.Drawing.Size(152, 22);
            this.MOpen.Text = "Open...";
            this.MOpen.Click += new System.EventHandler(this.MOpen_Click);
            // 
            // dlgSave
            // 
            this.dlgSave.Filter = "Configuration files (*.cfg)|*.cfg|All files (*.*)|*.*";
            // 
            // dlgOpen
            // 
            this.dlgOpen.Filter = "Configuration files (*.cfg)|*.cfg|All files (*.*)|*.*";
            // 
            // ssMain
            // 
            this.ssMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsplblCmdStatus,
            this.tspMainProgress});
            this.ssMain.Location = new System.Drawing.Point(0, 178);
            this.ssMain.Name = "ssMain";
            this.ssMain.Size = new System.Drawing.Size(424, 22);
            this.ssMain.TabIndex = 8;
            // 
            // tsplblCmdStatus
            // 
            this.tsplblCmdStatus.Name = "tsplblCmdStatus";
            this.tsplblCmdStatus.Size = new System.Drawing.Size(280, 17);
            this.tsplblCmdStatus.Spring = true;
            this.tsplblCmdStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tspMainProgress
            // 
            this.tspMainProgress.Name = "tspMainProgress";
            this.tspMainProgress.Size = new System.Drawing.Size(120, 16);
            this.tspMainProgress.Visible = false;
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(12, 40);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(60, 13);
            this.lblPort.TabIndex = 1;
            this.lblPort.Text = "Serial Port";
            // 
            // cboPort
            // 
            this.cboPort.Location = new System.Drawing.Point(90, 37);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(200, 21);
            this.cboPort.TabIndex = 2;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(304, 35);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(100, 25);
            this.btnConnect.TabIndex = 3;
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 76);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(56, 13);
            this.lblPassword.TabIndex = 4;
            this.lblPassword.Text = "Password";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(90, 73);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(200, 20);
            this.txtPassword.TabIndex = 5;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(304, 71);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(100, 25);
            this.btnLogin.TabIndex = 6;
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lblLogin
            // 
            this.lblLogin.AutoSize = true;
            this.lblLogin.Location = new System.Drawing.Point(12, 116);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(74, 13);
            this.lblLogin.TabIndex = 9;
            this.lblLogin.Text = "Not logged in";
            // 
            // btnParameters
            // 
            this.btnParameters.Location = new System.Drawing.Point(304, 111);
            this.btnParameters.Name = "btnParameters";
            this.btnParameters.Size = new System.Drawing.Size(100, 25);
            this.btnParameters.TabIndex = 7;
            this.btnParameters.Text = "Parameters";
            this.btnParameters.Click += new System.EventHandler(this.btnParameters_Click);
            // 
            // frmMain
            // 
            this.ClientSize = new System.Drawing.Size(424, 200);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.cboPort);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.btnParameters);
            this.Controls.Add(this.ssMain);
            this.Controls.Add(this.msMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MainMenuStrip = this.msMain;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "GPRS Utility";
            this.msMain.ResumeLayout(false);
            this.msMain.PerformLayout();
            this.ssMain.ResumeLayout(false);
            this.ssMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip msMain;
        public System.Windows.Forms.ToolStripMenuItem MFile;
        private System.Windows.Forms.ToolStripMenuItem MSave;
        private System.Windows.Forms.ToolStripMenuItem MOpen;
        private System.Windows.Forms.SaveFileDialog dlgSave;
        private System.Windows.Forms.OpenFileDialog dlgOpen;
        private System.Windows.Forms.StatusStrip ssMain;
        public System.Windows.Forms.ToolStripStatusLabel tsplblCmdStatus;
        public System.Windows.Forms.ToolStripProgressBar tspMainProgress;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cboPort;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Button btnParameters;
    }
}
