namespace MapInstaller {
    partial class frmManage {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbLocation = new System.Windows.Forms.GroupBox();
            this.cbLocation = new System.Windows.Forms.ComboBox();
            this.gbBackup = new System.Windows.Forms.GroupBox();
            this.cbBackup = new System.Windows.Forms.CheckBox();
            this.cbBackupOnly = new System.Windows.Forms.CheckBox();
            this.txtBackupLocation = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.gbDesktop = new System.Windows.Forms.GroupBox();
            this.cbDesktopIcon = new System.Windows.Forms.CheckBox();
            this.btnShortcut = new System.Windows.Forms.Button();
            this.gbMaps = new System.Windows.Forms.GroupBox();
            this.lbMaps = new System.Windows.Forms.ListBox();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.gbLocation.SuspendLayout();
            this.gbBackup.SuspendLayout();
            this.gbDesktop.SuspendLayout();
            this.gbMaps.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbLocation
            // 
            this.gbLocation.Controls.Add(this.cbLocation);
            this.gbLocation.Location = new System.Drawing.Point(8, 6);
            this.gbLocation.Name = "gbLocation";
            this.gbLocation.Size = new System.Drawing.Size(300, 50);
            this.gbLocation.TabIndex = 0;
            this.gbLocation.TabStop = false;
            this.gbLocation.Text = "Download location";
            // 
            // cbLocation
            // 
            this.cbLocation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLocation.Location = new System.Drawing.Point(8, 19);
            this.cbLocation.Name = "cbLocation";
            this.cbLocation.Size = new System.Drawing.Size(284, 21);
            this.cbLocation.TabIndex = 0;
            // 
            // gbBackup
            // 
            this.gbBackup.Controls.Add(this.cbBackup);
            this.gbBackup.Controls.Add(this.cbBackupOnly);
            this.gbBackup.Controls.Add(this.txtBackupLocation);
            this.gbBackup.Controls.Add(this.btnBrowse);
            this.gbBackup.Location = new System.Drawing.Point(8, 60);
            this.gbBackup.Name = "gbBackup";
            this.gbBackup.Size = new System.Drawing.Size(300, 72);
            this.gbBackup.TabIndex = 1;
            this.gbBackup.TabStop = false;
            this.gbBackup.Text = "Backup";
            // 
            // cbBackup
            // 
            this.cbBackup.Location = new System.Drawing.Point(8, 18);
            this.cbBackup.Name = "cbBackup";
            this.cbBackup.Size = new System.Drawing.Size(120, 20);
            this.cbBackup.TabIndex = 0;
            this.cbBackup.Text = "Backup downloads";
            // 
            // cbBackupOnly
            // 
            this.cbBackupOnly.Location = new System.Drawing.Point(150, 18);
            this.cbBackupOnly.Name = "cbBackupOnly";
            this.cbBackupOnly.Size = new System.Drawing.Size(120, 20);
            this.cbBackupOnly.TabIndex = 1;
            this.cbBackupOnly.Text = "Backup only";
            // 
            // txtBackupLocation
            // 
            this.txtBackupLocation.Location = new System.Drawing.Point(8, 42);
            this.txtBackupLocation.Name = "txtBackupLocation";
            this.txtBackupLocation.Size = new System.Drawing.Size(224, 20);
            this.txtBackupLocation.TabIndex = 2;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(236, 40);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(56, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // gbDesktop
            // 
            this.gbDesktop.Controls.Add(this.cbDesktopIcon);
            this.gbDesktop.Controls.Add(this.btnShortcut);
            this.gbDesktop.Location = new System.Drawing.Point(8, 136);
            this.gbDesktop.Name = "gbDesktop";
            this.gbDesktop.Size = new System.Drawing.Size(300, 50);
            this.gbDesktop.TabIndex = 2;
            this.gbDesktop.TabStop = false;
            this.gbDesktop.Text = "Desktop";
            // 
            // cbDesktopIcon
            // 
            this.cbDesktopIcon.Location = new System.Drawing.Point(8, 20);
            this.cbDesktopIcon.Name = "cbDesktopIcon";
            this.cbDesktopIcon.Size = new System.Drawing.Size(150, 20);
            this.cbDesktopIcon.TabIndex = 0;
            this.cbDesktopIcon.Text = "Desktop icon on install";
            // 
            // btnShortcut
            // 
            this.btnShortcut.Location = new System.Drawing.Point(170, 18);
            this.btnShortcut.Name = "btnShortcut";
            this.btnShortcut.Size = new System.Drawing.Size(122, 23);
            this.btnShortcut.TabIndex = 1;
            this.btnShortcut.Text = "Create shortcut now";
            this.btnShortcut.UseVisualStyleBackColor = true;
            this.btnShortcut.Click += new System.EventHandler(this.btnShortcut_Click);
            // 
            // gbMaps
            // 
            this.gbMaps.Controls.Add(this.lbMaps);
            this.gbMaps.Controls.Add(this.btnDelete);
            this.gbMaps.Location = new System.Drawing.Point(8, 190);
            this.gbMaps.Name = "gbMaps";
            this.gbMaps.Size = new System.Drawing.Size(300, 130);
            this.gbMaps.TabIndex = 3;
            this.gbMaps.TabStop = false;
            this.gbMaps.Text = "Installed maps";
            // 
            // lbMaps
            // 
            this.lbMaps.Location = new System.Drawing.Point(8, 18);
            this.lbMaps.Name = "lbMaps";
            this.lbMaps.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbMaps.Size = new System.Drawing.Size(200, 104);
            this.lbMaps.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(214, 18);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(78, 23);
            this.btnDelete.TabIndex = 1;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(8, 326);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(90, 23);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(218, 326);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmManage
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(316, 357);
            this.Controls.Add(this.gbLocation);
            this.Controls.Add(this.gbBackup);
            this.Controls.Add(this.gbDesktop);
            this.Controls.Add(this.gbMaps);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmManage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.gbLocation.ResumeLayout(false);
            this.gbBackup.ResumeLayout(false);
            this.gbBackup.PerformLayout();
            this.gbDesktop.ResumeLayout(false);
            this.gbMaps.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbLocation;
        private System.Windows.Forms.ComboBox cbLocation;
        private System.Windows.Forms.GroupBox gbBackup;
        private System.Windows.Forms.CheckBox cbBackup;
        private System.Windows.Forms.CheckBox cbBackupOnly;
        private System.Windows.Forms.TextBox txtBackupLocation;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.GroupBox gbDesktop;
        private System.Windows.Forms.CheckBox cbDesktopIcon;
        private System.Windows.Forms.Button btnShortcut;
        private System.Windows.Forms.GroupBox gbMaps;
        private System.Windows.Forms.ListBox lbMaps;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
