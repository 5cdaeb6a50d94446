namespace MapInstaller {
    partial class frmAbout {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        public System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("First build of renewed installer");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Added mod installer");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Version 2.0", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2});
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Added mod updater");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Lots of GUI changes");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Improved update mechanism");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Fixed some minor bugs");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Version 2.1", new System.Windows.Forms.TreeNode[] {
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7});
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Added changelog");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Added updater for application");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Changed startup to avoid a lockup while application downloads the settings");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Fixed some minor bugs");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Version 2.2", new System.Windows.Forms.TreeNode[] {
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode12});
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Replaced application icons (Thanks Bluejay)");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Changed changelog window (No, not the monkey)");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Fixed issue when BF2 could not be found");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Version 2.3", new System.Windows.Forms.TreeNode[] {
            treeNode14,
            treeNode15,
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Minor bug fixed");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Version 2.3.1", new System.Windows.Forms.TreeNode[] {
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Improved error handling");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Added buttons to cancel running downloads");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Improved map deletion by allowing multiselect");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Version 2.4", new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21,
            treeNode22});
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Fixed multiple deletion bug");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Added ability to cancel mod download");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Version 2.5", new System.Windows.Forms.TreeNode[] {
            treeNode24,
            treeNode25});
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Improved handling when servers are unreachable");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Version 2.6", new System.Windows.Forms.TreeNode[] {
            treeNode27});
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Updated zip library");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Added backup functionality");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Improved UI when mod update is found");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Version 2.7", new System.Windows.Forms.TreeNode[] {
            treeNode29,
            treeNode30,
            treeNode31});
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Small fixes");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Version 2.7.1", new System.Windows.Forms.TreeNode[] {
            treeNode33});
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Fixed issue when multiple updates are available but direct update is missing");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Added Minimize buton");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Added percentage to title bar");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Added backup only option in settings (in case you want to use the installer as backup only tool)");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Added desktop icon option in settings");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Added versionnumber for full version and update button");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Added Administrator rights detection. Check the icon on the bottom left.");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Added icon to indicate backup functionality enabled");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Version 2.8", new System.Windows.Forms.TreeNode[] {
            treeNode35,
            treeNode36,
            treeNode37,
            treeNode38,
            treeNode39,
            treeNode40,
            treeNode41,
            treeNode42});
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Added button in settings to create a desktop shortcut to the mod");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Added changelog feature for maps. If there is a changelog available it will be shown on the bottom when you select a map.");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Added news item box which can be used by the admins, to show important information");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Version 2.9", new System.Windows.Forms.TreeNode[] {
            treeNode44,
            treeNode45,
            treeNode46});
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Map and mod installer made ready for FFTF");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Version 2.9.1", new System.Windows.Forms.TreeNode[] {
            treeNode48});
            System.Windows.Forms.TreeNode treeNode50 = new System.Windows.Forms.TreeNode("Installation will enable \"Run as Administrator\" by default");
            System.Windows.Forms.TreeNode treeNode51 = new System.Windows.Forms.TreeNode("Minor changes to internal version number system");
            System.Windows.Forms.TreeNode treeNode52 = new System.Windows.Forms.TreeNode("Version 2.9.2", new System.Windows.Forms.TreeNode[] {
            treeNode50,
            treeNode51});
            System.Windows.Forms.TreeNode treeNode53 = new System.Windows.Forms.TreeNode("Added multiserver download support");
            System.Windows.Forms.TreeNode treeNode54 = new System.Windows.Forms.TreeNode("Version 2.9.3", new System.Windows.Forms.TreeNode[] {
            treeNode53});
            System.Windows.Forms.TreeNode treeNode55 = new System.Windows.Forms.TreeNode("Fixed bug where download location could not be selected when the mod was not installed.");
            System.Windows.Forms.TreeNode treeNode56 = new System.Windows.Forms.TreeNode("Version 2.9.4", new System.Windows.Forms.TreeNode[] {
            treeNode55});
            System.Windows.Forms.TreeNode treeNode57 = new System.Windows.Forms.TreeNode("Fixed startup bug where no download locations could be retrieved");
            System.Windows.Forms.TreeNode treeNode58 = new System.Windows.Forms.TreeNode("Version 2.9.5", new System.Windows.Forms.TreeNode[] {
            treeNode57});
            System.Windows.Forms.TreeNode treeNode59 = new System.Windows.Forms.TreeNode("Changelog", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode8,
            treeNode13,
            treeNode17,
            treeNode19,
            treeNode23,
            treeNode26,
            treeNode28,
            treeNode32,
            treeNode34,
            treeNode43,
            treeNode47,
            treeNode49,
            treeNode52,
            treeNode54,
            treeNode56,
            treeNode58});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Location = new System.Drawing.Point(198, 8);
            this.treeView1.Name = "treeView1";
            treeNode1.Name = "Node12";
            treeNode1.Text = "First build of renewed installer";
            treeNode2.Name = "Node13";
            treeNode2.Text = "Added mod installer";
            treeNode3.Name = "Node11";
            treeNode3.Text = "Version 2.0";
            treeNode4.Name = "Node15";
            treeNode4.Text = "Added mod updater";
            treeNode5.Name = "Node16";
            treeNode5.Text = "Lots of GUI changes";
            treeNode6.Name = "Node17";
            treeNode6.Text = "Improved update mechanism";
            treeNode7.Name = "Node18";
            treeNode7.Text = "Fixed some minor bugs";
            treeNode8.Name = "Node1";
            treeNode8.Text = "Version 2.1";
            treeNode9.Name = "Node20";
            treeNode9.Text = "Added changelog";
            treeNode10.Name = "Node22";
            treeNode10.Text = "Added updater for application";
            treeNode11.Name = "Node21";
            treeNode11.Text = "Changed startup to avoid a lockup while application downloads the settings";
            treeNode12.Name = "Node0";
            treeNode12.Text = "Fixed some minor bugs";
            treeNode13.Name = "Node19";
            treeNode13.Text = "Version 2.2";
            treeNode14.Name = "Node1";
            treeNode14.Text = "Replaced application icons (Thanks Bluejay)";
            treeNode15.Name = "Node0";
            treeNode15.Text = "Changed changelog window (No, not the monkey)";
            treeNode16.Name = "Node1";
            treeNode16.Text = "Fixed issue when BF2 could not be found";
            treeNode17.Name = "Node0";
            treeNode17.Text = "Version 2.3";
            treeNode18.Name = "Node0";
            treeNode18.Text = "Minor bug fixed";
            treeNode19.Name = "Node0";
            treeNode19.Text = "Version 2.3.1";
            treeNode20.Name = "Node2";
            treeNode20.Text = "Improved error handling";
            treeNode21.Name = "Node0";
            treeNode21.Text = "Added buttons to cancel running downloads";
            treeNode22.Name = "Node1";
            treeNode22.Text = "Improved map deletion by allowing multiselect";
            treeNode23.Name = "Node1";
            treeNode23.Text = "Version 2.4";
            treeNode24.Name = "Node0";
            treeNode24.Text = "Fixed multiple deletion bug";
            treeNode25.Name = "Node1";
            treeNode25.Text = "Added ability to cancel mod download";
            treeNode26.Name = "Node1";
            treeNode26.Text = "Version 2.5";
            treeNode27.Name = "Node0";
            treeNode27.Text = "Improved handling when servers are unreachable";
            treeNode28.Name = "Node0";
            treeNode28.Text = "Version 2.6";
            treeNode29.Name = "Node1";
            treeNode29.Text = "Updated zip library";
            treeNode30.Name = "Node0";
            treeNode30.Text = "Added backup functionality";
            treeNode31.Name = "Node0";
            treeNode31.Text = "Improved UI when mod update is found";
            treeNode32.Name = "Node0";
            treeNode32.Text = "Version 2.7";
            treeNode33.Name = "Node1";
            treeNode33.Text = "Small fixes";
            treeNode34.Name = "Node0";
            treeNode34.Text = "Version 2.7.1";
            treeNode35.Name = "Node3";
            treeNode35.Text = "Fixed issue when multiple updates are available but direct update is missing";
            treeNode36.Name = "Node1";
            treeNode36.Text = "Added Minimize buton";
            treeNode37.Name = "Node2";
            treeNode37.Text = "Added percentage to title bar";
            treeNode38.Name = "Node5";
            treeNode38.Text = "Added backup only option in settings (in case you want to use the installer a" +
                "s backup only tool)";
            treeNode39.Name = "Node4";
            treeNode39.Text = "Added desktop icon option in settings";
            treeNode40.Name = "Node6";
            treeNode40.Text = "Added versionnumber for full version and update button";
            treeNode41.Name = "Node0";
            treeNode41.Text = "Added Administrator rights detection. Check the icon on the bottom left.";
            treeNode42.Name = "Node0";
            treeNode42.Text = "Added icon to indicate backup functionality enabled";
            treeNode43.Name = "Node0";
            treeNode43.Text = "Version 2.8";
            treeNode44.Name = "Node1";
            treeNode44.Text = "Added button in settings to create a desktop shortcut to the mod";
            treeNode45.Name = "Node0";
            treeNode45.Text = "Added changelog feature for maps. If there is a changelog available it will b" +
                "e shown on the bottom when you select a map.";
            treeNode46.Name = "Node0";
            treeNode46.Text = "Added news item box which can be used by the admins, to show important infor" +
                "mation";
            treeNode47.Name = "Node0";
            treeNode47.Text = "Version 2.9";
            treeNode48.Name = "Node1";
            treeNode48.Text = "Map and mod installer made ready for FFTF";
            treeNode49.Name = "Node0";
            treeNode49.Text = "Version 2.9.1";
            treeNode50.Name = "Node1";
            treeNode50.Text = "Installation will enable \"Run as Administrator\" by default";
            treeNode51.Name = "Node2";
            treeNode51.Text = "Minor changes to internal version number system";
            treeNode52.Name = "Node0";
            treeNode52.Text = "Version 2.9.2";
            treeNode53.Name = "Node1";
            treeNode53.Text = "Added multiserver download support";
            treeNode54.Name = "Node0";
            treeNode54.Text = "Version 2.9.3";
            treeNode55.Name = "Node1";
            treeNode55.Text = "Fixed bug where download location could not be selected when the mod was not " +
                "installed.";
            treeNode56.Name = "Node0";
            treeNode56.Text = "Version 2.9.4";
            treeNode57.Name = "Node1";
            treeNode57.Text = "Fixed startup bug where no download locations could be retrieved";
            treeNode58.Name = "Node0";
            treeNode58.Text = "Version 2.9.5";
            treeNode59.Name = "Node0";
            treeNode59.Text = "Changelog";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode59});
            this.treeView1.Size = new System.Drawing.Size(306, 260);
            this.treeView1.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(9, 245);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(183, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(9, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(183, 208);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.Location = new System.Drawing.Point(9, 222);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(183, 17);
            this.linkLabel1.TabIndex = 3;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Do not click here";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // frmAbout
            // 
            this.ClientSize = new System.Drawing.Size(512, 277);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.linkLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "frmAbout";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Changelog";
            this.Load += new System.EventHandler(this.frmAbout_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
