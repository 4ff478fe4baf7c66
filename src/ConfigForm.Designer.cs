namespace monitor
{
    partial class ConfigForm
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
            this.groupBoxBus = new System.Windows.Forms.GroupBox();
            this.labelLcnComPort = new System.Windows.Forms.Label();
            this.textBoxLcnComPort = new System.Windows.Forms.TextBox();
            this.groupBoxHost = new System.Windows.Forms.GroupBox();
            this.labelHostComPort = new System.Windows.Forms.Label();
            this.comboBoxHostComPort = new System.Windows.Forms.ComboBox();
            this.labelHostTCPPort = new System.Windows.Forms.Label();
            this.numericUpDownHostTCPPort = new System.Windows.Forms.NumericUpDown();
            this.labelHostId = new System.Windows.Forms.Label();
            this.numericUpDownHostId = new System.Windows.Forms.NumericUpDown();
            this.labelInactivityTimeout = new System.Windows.Forms.Label();
            this.numericUpDownInactivityTimeout = new System.Windows.Forms.NumericUpDown();
            this.groupBoxRtcSync = new System.Windows.Forms.GroupBox();
            this.labelRtcSyncType = new System.Windows.Forms.Label();
            this.comboBoxRtcSyncType = new System.Windows.Forms.ComboBox();
            this.labelNtpAddress = new System.Windows.Forms.Label();
            this.textBoxNtpAddress = new System.Windows.Forms.TextBox();
            this.groupBoxUser = new System.Windows.Forms.GroupBox();
            this.labelUser = new System.Windows.Forms.Label();
            this.textBoxUser = new System.Windows.Forms.TextBox();
            this.labelPassword = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.groupBoxLicense = new System.Windows.Forms.GroupBox();
            this.labelLicenseeCaption = new System.Windows.Forms.Label();
            this.labelLicensee = new System.Windows.Forms.Label();
            this.labelLicenseTypeCaption = new System.Windows.Forms.Label();
            this.labelLicenseType = new System.Windows.Forms.Label();
            this.labelConnectionsCaption = new System.Windows.Forms.Label();
            this.labelConnections = new System.Windows.Forms.Label();
            this.buttonAddUpgradeKey = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxBus.SuspendLayout();
            this.groupBoxHost.SuspendLayout();
            this.groupBoxRtcSync.SuspendLayout();
            this.groupBoxUser.SuspendLayout();
            this.groupBoxLicense.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHostTCPPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHostId)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInactivityTimeout)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxBus
            // 
            this.groupBoxBus.Controls.Add(this.labelLcnComPort);
            this.groupBoxBus.Controls.Add(this.textBoxLcnComPort);
            this.groupBoxBus.Location = new System.Drawing.Point(12, 12);
            this.groupBoxBus.Name = "groupBoxBus";
            this.groupBoxBus.Size = new System.Drawing.Size(250, 50);
            this.groupBoxBus.TabIndex = 0;
            this.groupBoxBus.TabStop = false;
            this.groupBoxBus.Text = "Bus interface";
            // 
            // labelLcnComPort
            // 
            this.labelLcnComPort.AutoSize = true;
            this.labelLcnComPort.Location = new System.Drawing.Point(6, 22);
            this.labelLcnComPort.Name = "labelLcnComPort";
            this.labelLcnComPort.Size = new System.Drawing.Size(55, 13);
            this.labelLcnComPort.TabIndex = 0;
            this.labelLcnComPort.Text = "COM port:";
            // 
            // textBoxLcnComPort
            // 
            this.textBoxLcnComPort.Location = new System.Drawing.Point(130, 19);
            this.textBoxLcnComPort.Name = "textBoxLcnComPort";
            this.textBoxLcnComPort.Size = new System.Drawing.Size(110, 20);
            this.textBoxLcnComPort.TabIndex = 1;
            // 
            // groupBoxHost
            // 
            this.groupBoxHost.Controls.Add(this.labelHostComPort);
            this.groupBoxHost.Controls.Add(this.comboBoxHostComPort);
            this.groupBoxHost.Controls.Add(this.labelHostTCPPort);
            this.groupBoxHost.Controls.Add(this.numericUpDownHostTCPPort);
            this.groupBoxHost.Controls.Add(this.labelHostId);
            this.groupBoxHost.Controls.Add(this.numericUpDownHostId);
            this.groupBoxHost.Controls.Add(this.labelInactivityTimeout);
            this.groupBoxHost.Controls.Add(this.numericUpDownInactivityTimeout);
            this.groupBoxHost.Location = new System.Drawing.Point(12, 68);
            this.groupBoxHost.Name = "groupBoxHost";
            this.groupBoxHost.Size = new System.Drawing.Size(250, 128);
            this.groupBoxHost.TabIndex = 1;
            this.groupBoxHost.TabStop = false;
            this.groupBoxHost.Text = "Host interface";
            // 
            // labelHostComPort
            // 
            this.labelHostComPort.AutoSize = true;
            this.labelHostComPort.Location = new System.Drawing.Point(6, 22);
            this.labelHostComPort.Name = "labelHostComPort";
            this.labelHostComPort.Size = new System.Drawing.Size(29, 13);
            this.labelHostComPort.TabIndex = 0;
            this.labelHostComPort.Text = "Port:";
            // 
            // comboBoxHostComPort
            // 
            this.comboBoxHostComPort.FormattingEnabled = true;
            this.comboBoxHostComPort.Items.AddRange(new object[] {
            "TCP/IP",
            "COM1",
            "COM2",
            "COM3",
            "COM4"});
            this.comboBoxHostComPort.Location = new System.Drawing.Point(130, 19);
            this.comboBoxHostComPort.Name = "comboBoxHostComPort";
            this.comboBoxHostComPort.Size = new System.Drawing.Size(110, 21);
            this.comboBoxHostComPort.TabIndex = 1;
            // 
            // labelHostTCPPort
            // 
            this.labelHostTCPPort.AutoSize = true;
            this.labelHostTCPPort.Location = new System.Drawing.Point(6, 49);
            this.labelHostTCPPort.Name = "labelHostTCPPort";
            this.labelHostTCPPort.Size = new System.Drawing.Size(52, 13);
            this.labelHostTCPPort.TabIndex = 2;
            this.labelHostTCPPort.Text = "TCP port:";
            // 
            // numericUpDownHostTCPPort
            // 
            this.numericUpDownHostTCPPort.Location = new System.Drawing.Point(130, 47);
            this.numericUpDownHostTCPPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownHostTCPPort.Name = "numericUpDownHostTCPPort";
            this.numericUpDownHostTCPPort.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownHostTCPPort.TabIndex = 3;
            // 
            // labelHostId
            // 
            this.labelHostId.AutoSize = true;
            this.labelHostId.Location = new System.Drawing.Point(6, 75);
            this.labelHostId.Name = "labelHostId";
            this.labelHostId.Size = new System.Drawing.Size(44, 13);
            this.labelHostId.TabIndex = 4;
            this.labelHostId.Text = "Host id:";
            // 
            // numericUpDownHostId
            // 
            this.numericUpDownHostId.Location = new System.Drawing.Point(130, 73);
            this.numericUpDownHostId.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownHostId.Name = "numericUpDownHostId";
            this.numericUpDownHostId.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownHostId.TabIndex = 5;
            // 
            // labelInactivityTimeout
            // 
            this.labelInactivityTimeout.AutoSize = true;
            this.labelInactivityTimeout.Location = new System.Drawing.Point(6, 101);
            this.labelInactivityTimeout.Name = "labelInactivityTimeout";
            this.labelInactivityTimeout.Size = new System.Drawing.Size(115, 13);
            this.labelInactivityTimeout.TabIndex = 6;
            this.labelInactivityTimeout.Text = "Inactivity timeout (s):";
            // 
            // numericUpDownInactivityTimeout
            // 
            this.numericUpDownInactivityTimeout.Location = new System.Drawing.Point(130, 99);
            this.numericUpDownInactivityTimeout.Maximum = new decimal(new int[] {
            86400,
            0,
            0,
            0});
            this.numericUpDownInactivityTimeout.Name = "numericUpDownInactivityTimeout";
            this.numericUpDownInactivityTimeout.Size = new System.Drawing.Size(80, 20);
            this.numericUpDownInactivityTimeout.TabIndex = 7;
            // 
            // groupBoxRtcSync
            // 
            this.groupBoxRtcSync.Controls.Add(this.labelRtcSyncType);
            this.groupBoxRtcSync.Controls.Add(this.comboBoxRtcSyncType);
            this.groupBoxRtcSync.Controls.Add(this.labelNtpAddress);
            this.groupBoxRtcSync.Controls.Add(this.textBoxNtpAddress);
            this.groupBoxRtcSync.Location = new System.Drawing.Point(12, 202);
            this.groupBoxRtcSync.Name = "groupBoxRtcSync";
            this.groupBoxRtcSync.Size = new System.Drawing.Size(250, 76);
            this.groupBoxRtcSync.TabIndex = 2;
            this.groupBoxRtcSync.TabStop = false;
            this.groupBoxRtcSync.Text = "RTC synchronization";
            // 
            // labelRtcSyncType
            // 
            this.labelRtcSyncType.AutoSize = true;
            this.labelRtcSyncType.Location = new System.Drawing.Point(6, 22);
            this.labelRtcSyncType.Name = "labelRtcSyncType";
            this.labelRtcSyncType.Size = new System.Drawing.Size(34, 13);
            this.labelRtcSyncType.TabIndex = 0;
            this.labelRtcSyncType.Text = "Type:";
            // 
            // comboBoxRtcSyncType
            // 
            this.comboBoxRtcSyncType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRtcSyncType.FormattingEnabled = true;
            this.comboBoxRtcSyncType.Items.AddRange(new object[] {
            "Auto detect",
            "Disabled",
            "System time",
            "NTP time"});
            this.comboBoxRtcSyncType.Location = new System.Drawing.Point(130, 19);
            this.comboBoxRtcSyncType.Name = "comboBoxRtcSyncType";
            this.comboBoxRtcSyncType.Size = new System.Drawing.Size(110, 21);
            this.comboBoxRtcSyncType.TabIndex = 1;
            // 
            // labelNtpAddress
            // 
            this.labelNtpAddress.AutoSize = true;
            this.labelNtpAddress.Location = new System.Drawing.Point(6, 49);
            this.labelNtpAddress.Name = "labelNtpAddress";
            this.labelNtpAddress.Size = new System.Drawing.Size(64, 13);
            this.labelNtpAddress.TabIndex = 2;
            this.labelNtpAddress.Text = "NTP server:";
            // 
            // textBoxNtpAddress
            // 
            this.textBoxNtpAddress.Location = new System.Drawing.Point(130, 46);
            this.textBoxNtpAddress.Name = "textBoxNtpAddress";
            this.textBoxNtpAddress.Size = new System.Drawing.Size(110, 20);
            this.textBoxNtpAddress.TabIndex = 3;
            // 
            // groupBoxUser
            // 
            this.groupBoxUser.Controls.Add(this.labelUser);
            this.groupBoxUser.Controls.Add(this.textBoxUser);
            this.groupBoxUser.Controls.Add(this.labelPassword);
            this.groupBoxUser.Controls.Add(this.textBoxPassword);
            this.groupBoxUser.Location = new System.Drawing.Point(274, 12);
            this.groupBoxUser.Name = "groupBoxUser";
            this.groupBoxUser.Size = new System.Drawing.Size(250, 76);
            this.groupBoxUser.TabIndex = 3;
            this.groupBoxUser.TabStop = false;
            this.groupBoxUser.Text = "New user";
            // 
            // labelUser
            // 
            this.labelUser.AutoSize = true;
            this.labelUser.Location = new System.Drawing.Point(6, 22);
            this.labelUser.Name = "labelUser";
            this.labelUser.Size = new System.Drawing.Size(61, 13);
            this.labelUser.TabIndex = 0;
            this.labelUser.Text = "User name:";
            // 
            // textBoxUser
            // 
            this.textBoxUser.Location = new System.Drawing.Point(130, 19);
            this.textBoxUser.Name = "textBoxUser";
            this.textBoxUser.Size = new System.Drawing.Size(110, 20);
            this.textBoxUser.TabIndex = 1;
            // 
            // labelPassword
            // 
            this.labelPassword.AutoSize = true;
            this.labelPassword.Location = new System.Drawing.Point(6, 49);
            this.labelPassword.Name = "labelPassword";
            this.labelPassword.Size = new System.Drawing.Size(56, 13);
            this.labelPassword.TabIndex = 2;
            this.labelPassword.Text = "Password:";
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.Location = new System.Drawing.Point(130, 46);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(110, 20);
            this.textBoxPassword.TabIndex = 3;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // groupBoxLicense
            // 
            this.groupBoxLicense.Controls.Add(this.labelLicenseeCaption);
            this.groupBoxLicense.Controls.Add(this.labelLicensee);
            this.groupBoxLicense.Controls.Add(this.labelLicenseTypeCaption);
            this.groupBoxLicense.Controls.Add(this.labelLicenseType);
            this.groupBoxLicense.Controls.Add(this.labelConnectionsCaption);
            this.groupBoxLicense.Controls.Add(this.labelConnections);
            this.groupBoxLicense.Controls.Add(this.buttonAddUpgradeKey);
            this.groupBoxLicense.Location = new System.Drawing.Point(274, 94);
            this.groupBoxLicense.Name = "groupBoxLicense";
            this.groupBoxLicense.Size = new System.Drawing.Size(250, 128);
            this.groupBoxLicense.TabIndex = 4;
            this.groupBoxLicense.TabStop = false;
            this.groupBoxLicense.Text = "License";
            // 
            // labelLicenseeCaption
            // 
            this.labelLicenseeCaption.AutoSize = true;
            this.labelLicenseeCaption.Location = new System.Drawing.Point(6, 22);
            this.labelLicenseeCaption.Name = "labelLicenseeCaption";
            this.labelLicenseeCaption.Size = new System.Drawing.Size(52, 13);
            this.labelLicenseeCaption.TabIndex = 0;
            this.labelLicenseeCaption.Text = "Licensee:";
            // 
            // labelLicensee
            // 
            this.labelLicensee.AutoEllipsis = true;
            this.labelLicensee.Location = new System.Drawing.Point(90, 22);
            this.labelLicensee.Name = "labelLicensee";
            this.labelLicensee.Size = new System.Drawing.Size(150, 13);
            this.labelLicensee.TabIndex = 1;
            // 
            // labelLicenseTypeCaption
            // 
            this.labelLicenseTypeCaption.AutoSize = true;
            this.labelLicenseTypeCaption.Location = new System.Drawing.Point(6, 44);
            this.labelLicenseTypeCaption.Name = "labelLicenseTypeCaption";
            this.labelLicenseTypeCaption.Size = new System.Drawing.Size(34, 13);
            this.labelLicenseTypeCaption.TabIndex = 2;
            this.labelLicenseTypeCaption.Text = "Type:";
            // 
            // labelLicenseType
            // 
            this.labelLicenseType.AutoSize = true;
            this.labelLicenseType.Location = new System.Drawing.Point(90, 44);
            this.labelLicenseType.Name = "labelLicenseType";
            this.labelLicenseType.Size = new System.Drawing.Size(0, 13);
            this.labelLicenseType.TabIndex = 3;
            // 
            // labelConnectionsCaption
            // 
            this.labelConnectionsCaption.AutoSize = true;
            this.labelConnectionsCaption.Location = new System.Drawing.Point(6, 66);
            this.labelConnectionsCaption.Name = "labelConnectionsCaption";
            this.labelConnectionsCaption.Size = new System.Drawing.Size(69, 13);
            this.labelConnectionsCaption.TabIndex = 4;
            this.labelConnectionsCaption.Text = "Connections:";
            // 
            // labelConnections
            // 
            this.labelConnections.AutoSize = true;
            this.labelConnections.Location = new System.Drawing.Point(90, 66);
            this.labelConnections.Name = "labelConnections";
            this.labelConnections.Size = new System.Drawing.Size(0, 13);
            this.labelConnections.TabIndex = 5;
            // 
            // buttonAddUpgradeKey
            // 
            this.buttonAddUpgradeKey.Location = new System.Drawing.Point(60, 94);
            this.buttonAddUpgradeKey.Name = "buttonAddUpgradeKey";
            this.buttonAddUpgradeKey.Size = new System.Drawing.Size(180, 23);
            this.buttonAddUpgradeKey.TabIndex = 6;
            this.buttonAddUpgradeKey.Text = "Add upgrade key...";
            this.buttonAddUpgradeKey.UseVisualStyleBackColor = true;
            this.buttonAddUpgradeKey.Click += new System.EventHandler(this.buttonAddUpgradeKey_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(368, 286);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "&OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(449, 286);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // ConfigForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(536, 321);
            this.Controls.Add(this.groupBoxBus);
            this.Controls.Add(this.groupBoxHost);
            this.Controls.Add(this.groupBoxRtcSync);
            this.Controls.Add(this.groupBoxUser);
            this.Controls.Add(this.groupBoxLicense);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PCHK settings";
            this.groupBoxBus.ResumeLayout(false);
            this.groupBoxBus.PerformLayout();
            this.groupBoxHost.ResumeLayout(false);
            this.groupBoxHost.PerformLayout();
            this.groupBoxRtcSync.ResumeLayout(false);
            this.groupBoxRtcSync.PerformLayout();
            this.groupBoxUser.ResumeLayout(false);
            this.groupBoxUser.PerformLayout();
            this.groupBoxLicense.ResumeLayout(false);
            this.groupBoxLicense.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHostTCPPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHostId)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownInactivityTimeout)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxBus;
        private System.Windows.Forms.Label labelLcnComPort;
        private System.Windows.Forms.TextBox textBoxLcnComPort;
        private System.Windows.Forms.GroupBox groupBoxHost;
        private System.Windows.Forms.Label labelHostComPort;
        private System.Windows.Forms.ComboBox comboBoxHostComPort;
        private System.Windows.Forms.Label labelHostTCPPort;
        private System.Windows.Forms.NumericUpDown numericUpDownHostTCPPort;
        private System.Windows.Forms.Label labelHostId;
        private System.Windows.Forms.NumericUpDown numericUpDownHostId;
        private System.Windows.Forms.Label labelInactivityTimeout;
        private System.Windows.Forms.NumericUpDown numericUpDownInactivityTimeout;
        private System.Windows.Forms.GroupBox groupBoxRtcSync;
        private System.Windows.Forms.Label labelRtcSyncType;
        private System.Windows.Forms.ComboBox comboBoxRtcSyncType;
        private System.Windows.Forms.Label labelNtpAddress;
        private System.Windows.Forms.TextBox textBoxNtpAddress;
        private System.Windows.Forms.GroupBox groupBoxUser;
        private System.Windows.Forms.Label labelUser;
        private System.Windows.Forms.TextBox textBoxUser;
        private System.Windows.Forms.Label labelPassword;
        private System.Windows.Forms.TextBox textBoxPassword;
        private System.Windows.Forms.GroupBox groupBoxLicense;
        private System.Windows.Forms.Label labelLicenseeCaption;
        private System.Windows.Forms.Label labelLicensee;
        private System.Windows.Forms.Label labelLicenseTypeCaption;
        private System.Windows.Forms.Label labelLicenseType;
        private System.Windows.Forms.Label labelConnectionsCaption;
        private System.Windows.Forms.Label labelConnections;
        private System.Windows.Forms.Button buttonAddUpgradeKey;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
