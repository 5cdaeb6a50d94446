/*
 * Drives a Windows Forms installer that downloads a mod, its patches and extra maps from a
 * configurable download server and unpacks them into the game folder found in the registry. At
 * startup, InitApplication picks a server and loads that server's XML settings into configuration.
 * CheckModVersion then compares the version in mod.desc with the online one, and UpdateMapList
 * lists the maps. Each install button stores a URL and a temp path in fields and starts a worker
 * thread, which streams the file, extracts it with SharpZipLib or runs it, optionally copies it to
 * a backup folder, and refreshes the version and map state. Worker threads write byte counters and
 * flags that four UI timers read to show speed and percent, and the cancel buttons set flags that
 * the download loops poll. A separate background thread checks for a newer installer at startup.
 */
using System;
using System.Collections;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Net;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using System.Diagnostics;
using System.Xml;
using System.Globalization;
using Microsoft.Win32;
using System.Configuration;
using System.Security.Principal;

namespace MapInstaller
{
    /// <summary>
    /// Summary for frmMain
    ///
    /// WARNING: If you change the name of this class, you will need to change the
    ///          'Resource File Name' property for the managed resource compiler tool
    ///          associated with all .resx files this class depends on.  Otherwise,
    ///          the designers will not be able to interact properly with localized
    ///          resources associated with this form.
    /// </summary>
    public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox gbSelect;
		private System.Windows.Forms.GroupBox gbInstall;
		private System.Windows.Forms.ProgressBar prbInstall;
		private System.Windows.Forms.Button btnInstall;
		private System.Windows.Forms.Label lblProgress;
		/// <summary>
		/// Holds a Map for each listed map whose changelog text could be fetched. UpdateMapList
		/// rebuilds it and cbMapList_SelectedIndexChanged looks entries up by name, so a map
		/// without an entry just shows the news text.
		/// </summary>
		private System.Collections.ArrayList arrMapsInfo;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		// The 2 working folders for the game (SOLDIER and Mod),
		// the temporary path where the zipped level will be downloaded
		// The URL where the MAP is and the URLs + paths for the Mod that needs an update and a full mod.
		private System.Version appversion = new System.Version(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString());

		/// <summary>
		/// Game folders derived in InitApplication: the registry InstallDir value, its Mods
		/// subfolder, the mod folder named by the server setting ModName, and that folder's levels
		/// subfolder where map zips are extracted. For example, InstallDir C:\Games\G with ModName
		/// m gives C:\Games\G\Mods\m\levels\.
		/// </summary>
		private string bfInstallDir;
		private string bfModInstallDir;
		private string bfModDir;
		private string bfModLevelsInstallDir;
		/// <summary>
		/// Worker thread for the current map, mod or patch download. Each start replaces the
		/// reference, and Dispose aborts whatever it still points to.
		/// </summary>
		private System.Threading.Thread myThread;
		/// <summary>
		/// Background thread running CheckForUpdate, started from frmMain_Shown.
		/// </summary>
		private System.Threading.Thread myUpdateThread;
		/// <summary>
		/// Download addresses and target temp paths. The click handlers assign them before starting
		/// the matching worker, which reads them from these fields instead of receiving parameters.
		/// </summary>
		private System.Uri mapUrl;
		private System.Uri modFullUrl;
		private System.Uri modUpdateUrl;
		private string filePath;
		private string modFullPath;
		private string modUpdatePath;
		// Boolean which indicates wether the application will close or not.
		public bool close;
		// The timers that are used to display the MB downloaded etc.
		private System.Windows.Forms.Timer timer1;
		/// <summary>
		/// Flags written by worker threads and read by timer ticks on the UI thread. timerEnabled
		/// turns the map speed and progress display on, timerModEnabled does the same for mod
		/// downloads, and timerInstallModEnabled swaps the mod progress bar for the animated one
		/// while extracting or running a patch.
		/// </summary>
		private bool timerEnabled;
		private bool timerModEnabled;
		private bool timerInstallModEnabled;
		/// <summary>
		/// Byte counts at the previous 4-second speed tick, so each tick can report the difference.
		/// </summary>
		private long oldcountbytes;
		private long oldmodcountbytes;
		private System.Windows.Forms.Label lblSpeed;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.Timer timer3;
		/// <summary>
		/// Set by UpdateMapList when at least one listed map has no folder under levels. Used to
		/// re-enable the install-all button after a full mod install.
		/// </summary>
		private bool uninstalledMapsAvailable;
		/// <summary>
		/// Bytes received so far and the expected total, for the running map download (pos, length)
		/// and mod download (posmod, modlength). The totals fall back to 100000000 when the server
		/// sends no usable Content-Length.
		/// </summary>
		private long pos;
		private long posmod;
		private long length;
		private long modlength;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ImageCombo cbMapList;
		private System.Windows.Forms.Button btnInstallAll;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button button7;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tabMaps;
		private System.Windows.Forms.TabPage tabMod;
		private System.Windows.Forms.ProgressBar prbModInstall;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnInstallFullMod;
		private System.Windows.Forms.Button btnInstallUpdateMod;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Timer timer4;
		private System.Windows.Forms.Timer timer5;
		private System.Windows.Forms.Label lblModSpeed;
		private System.Windows.Forms.Label lblProgressMod;
		private System.Windows.Forms.Label lblModStatusInstall;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		/// <summary>
		/// True only while CheckModVersion has found a patch for the installed version. The
		/// download finally blocks re-enable the update button only in that state.
		/// </summary>
		private bool modUpdateState;
		/// <summary>
		/// Installed version from mod.desc and the online ModVersion. btnInstallUpdateMod_Click
		/// passes both to Patch.GetCorrectPatch, so CheckModVersion must have run first.
		/// </summary>
		private System.Version installedversion;
		private System.Version availableversion;
		/// <summary>
		/// Online ModFullVersion, shown on the full-install button and used in the backup file
		/// name.
		/// </summary>
		private System.Version fullversionAvailable;
		/// <summary>
		/// Patch entries parsed by GetModConfig from the server's depository/modupdate nodes,
		/// sorted with Patch's own ordering.
		/// </summary>
		public System.Collections.ArrayList availablePatches = new System.Collections.ArrayList();
		/// <summary>
		/// Server-side XML settings loaded by GetModConfig. The MapFolder, News, ModName, ModFull,
		/// version and shortcut values are read from its add elements by key.
		/// </summary>
		public System.Xml.XmlDocument configuration;
		private System.Windows.Forms.Button btnCancelSingle;
		private System.Windows.Forms.Button btnCancelAll;
		private Label label1;

		// Used by single download
		private bool cancelSingle;

		// All maps button
		private bool cancelAll;

		// Mod download
		private bool cancelUpdateMod;
		/// <summary>
		/// Cancel requests set by the cancel buttons on the UI thread. The matching download loop
		/// checks its flag once per chunk and clears it when it finishes.
		/// </summary>
		private bool cancelFullMod;
		private ToolStripStatusLabel toolStripStatusLabel3;
		private ToolStripStatusLabel toolStripStatusLabel4;
		private Button btnCancelUpdateMod;
		private Button btnCancelFullMod;
		/// <summary>
		/// Read from app settings by CheckBackup. backupEnabled copies each downloaded file to
		/// backupPath; backupOnly still downloads but skips extracting or running the file.
		/// </summary>
		private bool backupEnabled;
		private bool backupOnly;
		/// <summary>
		/// From the DesktopIcon app setting. Gates the desktop shortcut written after a mod install
		/// or patch.
		/// </summary>
		private bool shortcutEnabled;
		private ToolStripStatusLabel toolStripStatusLabel5;
		private ToolStripStatusLabel toolStripStatusLabel6;
		private ToolStripStatusLabel toolStripStatusLabel2;
		private RichTextBox richTextBox1;
		private GroupBox groupBox2;
		private Label label2;
		private GroupBox groupBox1;
		private Label label8;
		private Label label9;
		private Label label10;
		private IndeterminateProgressBar indeterminateProgressBar1;
		private ToolStripStatusLabel toolStripStatusLabel7;
		/// <summary>
		/// Target folder for backup copies, read only when backup is enabled.
		/// </summary>
		private string backupPath;
		/// <summary>
		/// Server list built once, on the first InitApplication call, from the GetDownloadLocations
		/// setting. It is then shared with the settings and location dialogs.
		/// </summary>
		private ArrayList downloadServers;
		/// <summary>
		/// Server whose Settings and Maplist addresses GetModConfig and UpdateMapList read. It is
		/// re-resolved from downloadServers after any location dialog closes.
		/// </summary>
		private DownloadServer activeDownloadServer;

        #region Construct/Destruct
        public frmMain()
		{
			this.InitializeComponent();

            Application.EnableVisualStyles();
			// Lets worker threads set control properties directly. The download methods and
			// CheckForUpdate change controls from their own threads and rely on this.
			Control.CheckForIllegalCrossThreadCalls = false;
		}

		protected override void Dispose(bool disposing)
		{
			// Aborts running workers before disposal; each worker catches ThreadAbortException and
			// exits quietly.
			if(myThread != null)
			{
				this.myThread.Abort();
				myThread = null;
			}
			if(myUpdateThread != null)
			{
				this.myUpdateThread.Abort();
				myUpdateThread = null;
			}
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Removes the temp folder that holds downloaded zips and patch executables. Any
			// failure, such as a file still in use, is ignored so disposal continues.
			try
			{
				if(System.IO.Directory.Exists(Application.StartupPath+"\\temp\\"))
				{
					System.IO.Directory.Delete(Application.StartupPath+"\\temp\\", true);
				}
			}
			catch(Exception )
			{
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Show Window
		/// <summary>
		/// Creates and lays out the controls and wires their events. The cancel buttons sit at
		/// almost the same spots as the install buttons and are raised with BringToFront during a
		/// download. timer1 and timer4 tick every 4000 ms for speed, timer3 and timer5 every 50 ms
		/// for progress, and timer2 waits 5000 ms before re-enabling refresh. The tab control
		/// starts hidden behind the loading label until GetModConfig shows it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.gbSelect = new System.Windows.Forms.GroupBox();
			this.cbMapList = new System.Windows.Forms.ImageCombo();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.button3 = new System.Windows.Forms.Button();
			this.gbInstall = new System.Windows.Forms.GroupBox();
			this.lblSpeed = new System.Windows.Forms.Label();
			this.lblProgress = new System.Windows.Forms.Label();
			this.prbInstall = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabMaps = new System.Windows.Forms.TabPage();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.btnInstallAll = new System.Windows.Forms.Button();
			this.btnInstall = new System.Windows.Forms.Button();
			this.button7 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.btnCancelSingle = new System.Windows.Forms.Button();
			this.btnCancelAll = new System.Windows.Forms.Button();
			this.tabMod = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.prbModInstall = new System.Windows.Forms.ProgressBar();
			this.lblModStatusInstall = new System.Windows.Forms.Label();
			this.lblProgressMod = new System.Windows.Forms.Label();
			this.lblModSpeed = new System.Windows.Forms.Label();
			this.btnInstallFullMod = new System.Windows.Forms.Button();
			this.btnInstallUpdateMod = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.label5 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label3 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.btnCancelUpdateMod = new System.Windows.Forms.Button();
			this.btnCancelFullMod = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.timer4 = new System.Windows.Forms.Timer(this.components);
			this.timer5 = new System.Windows.Forms.Timer(this.components);
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel7 = new System.Windows.Forms.ToolStripStatusLabel();
			this.label1 = new System.Windows.Forms.Label();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
			this.indeterminateProgressBar1 = new MapInstaller.IndeterminateProgressBar(this.components);
			this.gbSelect.SuspendLayout();
			this.gbInstall.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabMaps.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.tabMod.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSelect
			// 
			this.gbSelect.Controls.Add(this.cbMapList);
			this.gbSelect.Controls.Add(this.button3);
			this.gbSelect.Location = new System.Drawing.Point(7, 3);
			this.gbSelect.Name = "gbSelect";
			this.gbSelect.Size = new System.Drawing.Size(279, 56);
			this.gbSelect.TabIndex = 80;
			this.gbSelect.TabStop = false;
			this.gbSelect.Text = "Select";
			// 
			// cbMapList
			// 
			this.cbMapList.BackColor = System.Drawing.Color.White;
			this.cbMapList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.cbMapList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbMapList.FormattingEnabled = true;
			this.cbMapList.ImageList = this.imageList1;
			this.cbMapList.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.cbMapList.Location = new System.Drawing.Point(8, 19);
			this.cbMapList.Name = "cbMapList";
			this.cbMapList.Size = new System.Drawing.Size(232, 21);
			this.cbMapList.TabIndex = 86;
			this.cbMapList.SelectedIndexChanged += new System.EventHandler(this.cbMapList_SelectedIndexChanged);
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.White;
			this.imageList1.Images.SetKeyName(0, "checkmark.gif");
			this.imageList1.Images.SetKeyName(1, "Afbeelding5.gif");
			this.imageList1.Images.SetKeyName(2, "fftficon.ico");
			this.imageList1.Images.SetKeyName(3, "21cwicon.ico");
			// 
			// button3
			// 
			this.button3.Image = global::Mapinstaller.Properties.Resources.refresh;
			this.button3.Location = new System.Drawing.Point(246, 16);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(27, 24);
			this.button3.TabIndex = 84;
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// gbInstall
			// 
			this.gbInstall.Controls.Add(this.lblSpeed);
			this.gbInstall.Controls.Add(this.lblProgress);
			this.gbInstall.Controls.Add(this.prbInstall);
			this.gbInstall.Location = new System.Drawing.Point(7, 62);
			this.gbInstall.Name = "gbInstall";
			this.gbInstall.Size = new System.Drawing.Size(279, 82);
			this.gbInstall.TabIndex = 81;
			this.gbInstall.TabStop = false;
			this.gbInstall.Text = "Install";
			// 
			// lblSpeed
			// 
			this.lblSpeed.Location = new System.Drawing.Point(187, 52);
			this.lblSpeed.Name = "lblSpeed";
			this.lblSpeed.Size = new System.Drawing.Size(86, 19);
			this.lblSpeed.TabIndex = 6;
			this.lblSpeed.Text = " KB/s";
			this.lblSpeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblSpeed.UseCompatibleTextRendering = true;
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new System.Drawing.Point(8, 52);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new System.Drawing.Size(180, 27);
			this.lblProgress.TabIndex = 2;
			this.lblProgress.UseCompatibleTextRendering = true;
			// 
			// prbInstall
			// 
			this.prbInstall.Location = new System.Drawing.Point(8, 24);
			this.prbInstall.Name = "prbInstall";
			this.prbInstall.Size = new System.Drawing.Size(265, 23);
			this.prbInstall.TabIndex = 82;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 4000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Interval = 5000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// timer3
			// 
			this.timer3.Enabled = true;
			this.timer3.Interval = 50;
			this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabMaps);
			this.tabControl2.Controls.Add(this.tabMod);
			this.tabControl2.ItemSize = new System.Drawing.Size(208, 18);
			this.tabControl2.Location = new System.Drawing.Point(1, 1);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.Size = new System.Drawing.Size(420, 265);
			this.tabControl2.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
			this.tabControl2.TabIndex = 0;
			this.tabControl2.Visible = false;
			this.tabControl2.SelectedIndexChanged += new System.EventHandler(this.tabControl2_SelectedIndexChanged);
			// 
			// tabMaps
			// 
			this.tabMaps.Controls.Add(this.groupBox2);
			this.tabMaps.Controls.Add(this.btnInstallAll);
			this.tabMaps.Controls.Add(this.gbSelect);
			this.tabMaps.Controls.Add(this.btnInstall);
			this.tabMaps.Controls.Add(this.button7);
			this.tabMaps.Controls.Add(this.button2);
			this.tabMaps.Controls.Add(this.gbInstall);
			this.tabMaps.Controls.Add(this.btnCancelSingle);
			this.tabMaps.Controls.Add(this.btnCancelAll);
			this.tabMaps.Location = new System.Drawing.Point(4, 22);
			this.tabMaps.Name = "tabMaps";
			this.tabMaps.Padding = new System.Windows.Forms.Padding(3);
			this.tabMaps.Size = new System.Drawing.Size(412, 239);
			this.tabMaps.TabIndex = 0;
			this.tabMaps.Text = "Maps";
			this.tabMaps.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.richTextBox1);
			this.groupBox2.Location = new System.Drawing.Point(7, 145);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(279, 91);
			this.groupBox2.TabIndex = 93;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "News";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(6, 14);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(264, 72);
			this.label2.TabIndex = 111;
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// richTextBox1
			// 
			this.richTextBox1.BackColor = System.Drawing.SystemColors.Control;
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.richTextBox1.Cursor = System.Windows.Forms.Cursors.Arrow;
			this.richTextBox1.Location = new System.Drawing.Point(3, 13);
			this.richTextBox1.Margin = new System.Windows.Forms.Padding(0, 10, 0, 0);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
			this.richTextBox1.ShowSelectionMargin = true;
			this.richTextBox1.Size = new System.Drawing.Size(274, 74);
			this.richTextBox1.TabIndex = 110;
			this.richTextBox1.TabStop = false;
			this.richTextBox1.Text = "";
			this.richTextBox1.Visible = false;
			// 
			// btnInstallAll
			// 
			this.btnInstallAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnInstallAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnInstallAll.Image = global::Mapinstaller.Properties.Resources.selectall;
			this.btnInstallAll.Location = new System.Drawing.Point(292, 67);
			this.btnInstallAll.Name = "btnInstallAll";
			this.btnInstallAll.Size = new System.Drawing.Size(115, 50);
			this.btnInstallAll.TabIndex = 89;
			this.btnInstallAll.Text = "Install all missing maps";
			this.btnInstallAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnInstallAll.UseVisualStyleBackColor = true;
			this.btnInstallAll.Click += new System.EventHandler(this.button4_Click);
			// 
			// btnInstall
			// 
			this.btnInstall.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnInstall.Image = global::Mapinstaller.Properties.Resources.selectsingle;
			this.btnInstall.Location = new System.Drawing.Point(292, 8);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new System.Drawing.Size(115, 50);
			this.btnInstall.TabIndex = 88;
			this.btnInstall.Text = "Install selected map";
			this.btnInstall.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnInstall.UseVisualStyleBackColor = true;
			this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
			// 
			// button7
			// 
			this.button7.AutoEllipsis = true;
			this.button7.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.button7.Image = global::Mapinstaller.Properties.Resources.question;
			this.button7.Location = new System.Drawing.Point(292, 185);
			this.button7.Name = "button7";
			this.button7.Size = new System.Drawing.Size(115, 50);
			this.button7.TabIndex = 87;
			this.button7.Text = "About";
			this.button7.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button7.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.AutoEllipsis = true;
			this.button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.button2.Image = global::Mapinstaller.Properties.Resources.manage;
			this.button2.Location = new System.Drawing.Point(292, 126);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(115, 50);
			this.button2.TabIndex = 90;
			this.button2.Text = "Settings";
			this.button2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// btnCancelSingle
			// 
			this.btnCancelSingle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCancelSingle.Image = global::Mapinstaller.Properties.Resources.cancelsingle;
			this.btnCancelSingle.Location = new System.Drawing.Point(293, 9);
			this.btnCancelSingle.Name = "btnCancelSingle";
			this.btnCancelSingle.Size = new System.Drawing.Size(115, 50);
			this.btnCancelSingle.TabIndex = 91;
			this.btnCancelSingle.Text = "Cancel download";
			this.btnCancelSingle.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancelSingle.UseVisualStyleBackColor = true;
			this.btnCancelSingle.Click += new System.EventHandler(this.btnCancelSingle_Click);
			// 
			// btnCancelAll
			// 
			this.btnCancelAll.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancelAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCancelAll.Image = global::Mapinstaller.Properties.Resources.cancelall;
			this.btnCancelAll.Location = new System.Drawing.Point(292, 68);
			this.btnCancelAll.Name = "btnCancelAll";
			this.btnCancelAll.Size = new System.Drawing.Size(115, 50);
			this.btnCancelAll.TabIndex = 92;
			this.btnCancelAll.Text = "Cancel download";
			this.btnCancelAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancelAll.UseVisualStyleBackColor = true;
			this.btnCancelAll.Click += new System.EventHandler(this.btnCancelAll_Click);
			// 
			// tabMod
			// 
			this.tabMod.Controls.Add(this.groupBox1);
			this.tabMod.Controls.Add(this.btnInstallFullMod);
			this.tabMod.Controls.Add(this.btnInstallUpdateMod);
			this.tabMod.Controls.Add(this.groupBox3);
			this.tabMod.Controls.Add(this.btnCancelUpdateMod);
			this.tabMod.Controls.Add(this.btnCancelFullMod);
			this.tabMod.Location = new System.Drawing.Point(4, 22);
			this.tabMod.Name = "tabMod";
			this.tabMod.Padding = new System.Windows.Forms.Padding(3);
			this.tabMod.Size = new System.Drawing.Size(412, 239);
			this.tabMod.TabIndex = 1;
			this.tabMod.Text = "Mod";
			this.tabMod.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.prbModInstall);
			this.groupBox1.Controls.Add(this.lblModStatusInstall);
			this.groupBox1.Controls.Add(this.lblProgressMod);
			this.groupBox1.Controls.Add(this.lblModSpeed);
			this.groupBox1.Controls.Add(this.indeterminateProgressBar1);
			this.groupBox1.Location = new System.Drawing.Point(8, 106);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(397, 70);
			this.groupBox1.TabIndex = 95;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Install";
			// 
			// prbModInstall
			// 
			this.prbModInstall.Location = new System.Drawing.Point(6, 19);
			this.prbModInstall.Name = "prbModInstall";
			this.prbModInstall.Size = new System.Drawing.Size(385, 23);
			this.prbModInstall.TabIndex = 3;
			// 
			// lblModStatusInstall
			// 
			this.lblModStatusInstall.AutoSize = true;
			this.lblModStatusInstall.Location = new System.Drawing.Point(104, 16);
			this.lblModStatusInstall.Name = "lblModStatusInstall";
			this.lblModStatusInstall.Size = new System.Drawing.Size(0, 13);
			this.lblModStatusInstall.TabIndex = 9;
			// 
			// lblProgressMod
			// 
			this.lblProgressMod.AutoSize = true;
			this.lblProgressMod.Location = new System.Drawing.Point(8, 48);
			this.lblProgressMod.Name = "lblProgressMod";
			this.lblProgressMod.Size = new System.Drawing.Size(0, 13);
			this.lblProgressMod.TabIndex = 11;
			// 
			// lblModSpeed
			// 
			this.lblModSpeed.Location = new System.Drawing.Point(305, 48);
			this.lblModSpeed.Name = "lblModSpeed";
			this.lblModSpeed.Size = new System.Drawing.Size(86, 19);
			this.lblModSpeed.TabIndex = 10;
			this.lblModSpeed.Text = " KB/s";
			this.lblModSpeed.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.lblModSpeed.UseCompatibleTextRendering = true;
			// 
			// btnInstallFullMod
			// 
			this.btnInstallFullMod.AutoEllipsis = true;
			this.btnInstallFullMod.Location = new System.Drawing.Point(292, 11);
			this.btnInstallFullMod.Name = "btnInstallFullMod";
			this.btnInstallFullMod.Size = new System.Drawing.Size(115, 44);
			this.btnInstallFullMod.TabIndex = 8;
			this.btnInstallFullMod.Text = "Full Installation";
			this.btnInstallFullMod.UseVisualStyleBackColor = true;
			this.btnInstallFullMod.Click += new System.EventHandler(this.btnInstallFullMod_Click);
			// 
			// btnInstallUpdateMod
			// 
			this.btnInstallUpdateMod.Enabled = false;
			this.btnInstallUpdateMod.Location = new System.Drawing.Point(292, 59);
			this.btnInstallUpdateMod.Name = "btnInstallUpdateMod";
			this.btnInstallUpdateMod.Size = new System.Drawing.Size(115, 44);
			this.btnInstallUpdateMod.TabIndex = 7;
			this.btnInstallUpdateMod.Text = "Update version";
			this.btnInstallUpdateMod.UseVisualStyleBackColor = true;
			this.btnInstallUpdateMod.Click += new System.EventHandler(this.btnInstallUpdateMod_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.pictureBox1);
			this.groupBox3.Controls.Add(this.label3);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.label4);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Location = new System.Drawing.Point(7, 6);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(277, 97);
			this.groupBox3.TabIndex = 6;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Version";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label5.Location = new System.Drawing.Point(6, 69);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(200, 19);
			this.label5.TabIndex = 7;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(215, 17);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(50, 47);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 6;
			this.pictureBox1.TabStop = false;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(6, 23);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 13);
			this.label3.TabIndex = 0;
			this.label3.Text = "Version installed:";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(105, 47);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(0, 13);
			this.label7.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 47);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(90, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "Version available:";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(105, 23);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(0, 13);
			this.label6.TabIndex = 4;
			// 
			// btnCancelUpdateMod
			// 
			this.btnCancelUpdateMod.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancelUpdateMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCancelUpdateMod.Image = global::Mapinstaller.Properties.Resources.cancelsingle;
			this.btnCancelUpdateMod.Location = new System.Drawing.Point(292, 58);
			this.btnCancelUpdateMod.Name = "btnCancelUpdateMod";
			this.btnCancelUpdateMod.Size = new System.Drawing.Size(115, 44);
			this.btnCancelUpdateMod.TabIndex = 93;
			this.btnCancelUpdateMod.Text = "Cancel download";
			this.btnCancelUpdateMod.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancelUpdateMod.UseVisualStyleBackColor = true;
			this.btnCancelUpdateMod.Click += new System.EventHandler(this.btnCancelUpdateMod_Click);
			// 
			// btnCancelFullMod
			// 
			this.btnCancelFullMod.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancelFullMod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.btnCancelFullMod.Image = global::Mapinstaller.Properties.Resources.cancelsingle;
			this.btnCancelFullMod.Location = new System.Drawing.Point(292, 10);
			this.btnCancelFullMod.Name = "btnCancelFullMod";
			this.btnCancelFullMod.Size = new System.Drawing.Size(115, 44);
			this.btnCancelFullMod.TabIndex = 94;
			this.btnCancelFullMod.Text = "Cancel download";
			this.btnCancelFullMod.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.btnCancelFullMod.UseVisualStyleBackColor = true;
			this.btnCancelFullMod.Click += new System.EventHandler(this.btnCancelFullMod_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(104, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(0, 13);
			this.label8.TabIndex = 9;
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(8, 48);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(0, 13);
			this.label9.TabIndex = 11;
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(305, 48);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(86, 19);
			this.label10.TabIndex = 10;
			this.label10.Text = " KB/s";
			this.label10.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label10.UseCompatibleTextRendering = true;
			// 
			// timer4
			// 
			this.timer4.Enabled = true;
			this.timer4.Interval = 4000;
			this.timer4.Tick += new System.EventHandler(this.timer4_Tick);
			// 
			// timer5
			// 
			this.timer5.Enabled = true;
			this.timer5.Interval = 50;
			this.timer5.Tick += new System.EventHandler(this.timer5_Tick);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel6,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel7});
			this.statusStrip1.Location = new System.Drawing.Point(0, 269);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.ShowItemToolTips = true;
			this.statusStrip1.Size = new System.Drawing.Size(421, 22);
			this.statusStrip1.SizingGrip = false;
			this.statusStrip1.TabIndex = 9;
			// 
			// toolStripStatusLabel5
			// 
			this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
			this.toolStripStatusLabel5.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabel6
			// 
			this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
			this.toolStripStatusLabel6.Size = new System.Drawing.Size(0, 17);
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
			this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Overflow = System.Windows.Forms.ToolStripItemOverflow.Always;
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(375, 17);
			this.toolStripStatusLabel2.Spring = true;
			this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// toolStripStatusLabel7
			// 
			this.toolStripStatusLabel7.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolStripStatusLabel7.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripStatusLabel7.Name = "toolStripStatusLabel7";
			this.toolStripStatusLabel7.Size = new System.Drawing.Size(0, 17);
			this.toolStripStatusLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.toolStripStatusLabel7.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
			this.toolStripStatusLabel7.Click += new System.EventHandler(this.toolStripStatusLabel7_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(1, 26);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(420, 217);
			this.label1.TabIndex = 10;
			this.label1.Text = "Loading application settings.....";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			this.toolStripStatusLabel3.Size = new System.Drawing.Size(23, 23);
			// 
			// toolStripStatusLabel4
			// 
			this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
			this.toolStripStatusLabel4.Size = new System.Drawing.Size(23, 23);
			// 
			// indeterminateProgressBar1
			// 
			this.indeterminateProgressBar1.BorderDark = System.Drawing.Color.Black;
			this.indeterminateProgressBar1.BorderLight = System.Drawing.Color.White;
			this.indeterminateProgressBar1.ColorFrom = System.Drawing.Color.LimeGreen;
			this.indeterminateProgressBar1.ColorTo = System.Drawing.Color.FromArgb(((int)(((byte)(5)))), ((int)(((byte)(149)))), ((int)(((byte)(20)))));
			this.indeterminateProgressBar1.Location = new System.Drawing.Point(13, 20);
			this.indeterminateProgressBar1.Name = "indeterminateProgressBar1";
			this.indeterminateProgressBar1.Pips = 18;
			this.indeterminateProgressBar1.Size = new System.Drawing.Size(371, 23);
			this.indeterminateProgressBar1.Speed = 10;
			this.indeterminateProgressBar1.TabIndex = 8;
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(421, 291);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.label1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(410, 256);
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Tag = "426; 304";
			this.Activated += new System.EventHandler(this.frmMain_Activated);
			this.Shown += new System.EventHandler(this.frmMain_Shown);
			this.gbSelect.ResumeLayout(false);
			this.gbInstall.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabMaps.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.tabMod.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Main app
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Run blocks on the message loop until the form closes; the calls after it run only
			// once the window is gone.
			Application.Run(new frmMain());
            Application.EnableVisualStyles();
            Application.DoEvents();
        }
        #endregion

        #region APP init
        #region Show Window
        private void frmMain_Activated(object sender, EventArgs e)
		{
			// Repaints the whole form whenever it gains focus.
			this.Refresh();
		}
		#endregion

		#region First run
		private void frmMain_Shown(object sender, EventArgs e)
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmMain));
			// Sets the title and icon at show time. The download methods reset the title to this
			// same text after showing a percentage.
			this.Text = "21CW Installer";
			this.Icon = global::Mapinstaller.Properties.Resources._21cwicon;
            //updatecheck

            myUpdateThread = new System.Threading.Thread(new ThreadStart(CheckForUpdate));
            // Marked as background so a pending update check cannot keep the process alive after
            // the window closes.
            myUpdateThread.IsBackground = true;
            myUpdateThread.Start();

            // Check Admin rights
            WindowsIdentity user = WindowsIdentity.GetCurrent();
			// Only shows whether the current Windows user is in the Administrators role; nothing
			// else in the form reads the result.
			WindowsPrincipal principal = new WindowsPrincipal(user);
			Boolean isAdmin = principal.IsInRole(WindowsBuiltInRole.Administrator);
			if(isAdmin)
			{
				toolStripStatusLabel5.Image = global::Mapinstaller.Properties.Resources.admintrue;
				toolStripStatusLabel5.ToolTipText = "You are Administrator";
			}
			else
			{
				toolStripStatusLabel5.Image = global::Mapinstaller.Properties.Resources.adminfalse;
				toolStripStatusLabel5.ToolTipText = "You are NOT Administrator";
			}
			// Gives the changelog box a white background when its group box is transparent, and
			// the standard control colour otherwise.
			if(this.groupBox2.BackColor == Color.Transparent)
			{
				this.richTextBox1.BackColor = Color.White;
			}
			else
			{
				this.richTextBox1.BackColor = Color.FromKnownColor(KnownColor.Control);
			}

            // Runs the first full initialisation, including building the server list.
            InitApplication(true);
        }
        #endregion

        #region Test availability Maplist and Mod on server
        /// <summary>
        /// Main function which loads the mapList API.
        /// </summary>
        /// 
        private void InitApplication(bool firstrun)
        {
            toolStripStatusLabel1.Text = "V" + appversion.Major + "." + appversion.Minor + "." + appversion.Build;
            arrMapsInfo = new ArrayList();
            try
            {
                // Backup settings are read here, so a missing or non-boolean entry fails into the
                // E1 handler below.
                CheckBackup();
                shortcutEnabled = bool.Parse(ConfigurationManager.AppSettings["DesktopIcon"].ToString());
                if (firstrun)
                {
                    // Built only on the first run. Later calls reuse the list, so a server choice
                    // made in a dialog survives re-initialisation.
                    downloadServers = DownloadServer.GetArrayListDownloadServers(ConfigurationManager.AppSettings["GetDownloadLocations"].ToString(), int.Parse(ConfigurationManager.AppSettings["DownloadLocation"].ToString()));
                }
                GetActiveDownloadLocation();
                GetModConfig();
               
                // Ready is a static flag on DownloadServer. When it is false,
                // GetActiveDownloadLocation has already put its message on screen.
                if(DownloadServer.Ready)
                {
                    try
                    {
                        RegistryKey registryKey = Registry.LocalMachine;
                        // Looks for the game key under Wow6432Node first, the branch 64-bit
                        // Windows keeps for 32-bit programs, then under the plain SOFTWARE path.
                        // Without either, the tabs are disabled and initialisation stops.
                        if((registryKey.OpenSubKey("SOFTWARE\\Wow6432Node\\Electronic Arts\\EA Games\\Battlefield 2"))!=null)
                        {
                            registryKey = registryKey.OpenSubKey("SOFTWARE\\Wow6432Node\\Electronic Arts\\EA Games\\Battlefield 2");
                        }
                        else
                        {
                            if((registryKey.OpenSubKey("SOFTWARE\\Electronic Arts\\EA Games\\Battlefield 2"))!=null)
                            {
                                registryKey = registryKey.OpenSubKey("SOFTWARE\\Electronic Arts\\EA Games\\Battlefield 2");
                            }
                            else
                            {
                                tabControl2.Enabled = false;
                                toolStripStatusLabel2.Text = "Battlefield 2 installation could not be retrieved";
                                toolStripStatusLabel2.ForeColor = Color.Red;
                                return;
                            }
                        }

                        bfInstallDir = registryKey.GetValue("InstallDir").ToString();
                        bfModInstallDir = bfInstallDir + "\\Mods\\";
                        bfModDir = bfModInstallDir + configuration.SelectSingleNode(".//add[@key=\"ModName\"]").Attributes["value"].Value;
                        bfModLevelsInstallDir = bfModDir + "\\levels\\";

                        //check mod version and check maplist to update
                        if (!CheckModVersion()) //maplist not needed until mod update is done
                        {
                            // The mod folder is missing, so the Mod tab opens; maps can only be
                            // installed into an existing mod folder.
                            tabControl2.SelectedTab = tabControl2.TabPages[1];
                        }
                        else
                        {
                            try
                            {
                                // The mod is present, so maps are listed. If the server cannot be
                                // reached, the map controls are disabled with a status message.
                                UpdateMapList();
                            }
                            catch (System.Net.WebException)
                            {
                                SwitchStateMapTab(false);
                                toolStripStatusLabel2.Text = "Unable to verify for new maps online";
                                toolStripStatusLabel2.ForeColor = Color.Red;
                                return;
                            }
                        }
                    }
                    catch (System.Threading.ThreadAbortException)
                    {
                    }
                    catch(Exception e)
                    {
                        // Any other failure after server selection, such as a missing InstallDir
                        // value or ModName setting, is shown in a message box.
                        MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            catch (OperationCanceledException) // no download server chosen: its message stays
            {
            }
            catch(Exception)
            {
                // Reached for failures in CheckBackup, in the app settings or in building the
                // server list. Also reached for the wrapped errors GetActiveDownloadLocation
                // rethrows, whose E2 status text this replaces with E1.
                toolStripStatusLabel2.Text = "Unable to retrieve download locations - E1";
                toolStripStatusLabel2.ForeColor = Color.Red;
                label1.Text = "Failed loading download locations - E1";
                label1.TextAlign = ContentAlignment.MiddleCenter;
                tabControl2.Enabled = false;
                return;
            }
        }

        private void GetModConfig()
        {
            try
            {
                if (DownloadServer.Ready)
                {
                    // Downloads the active server's settings file and joins its lines without
                    // separators. The last ReadLine returns null, which adds nothing to the string
                    // and ends the loop.
                    Stream stream = new WebClient().OpenRead(activeDownloadServer.Settings);
                    StreamReader reader = new StreamReader(stream);
                    string output = "";
                    string total = "";
                    do
                    {
                        output = reader.ReadLine();
                        total += output;
                    } while (output != null);
                    stream.Close();
                    reader.Close();
                    stream.Dispose();
                    reader.Dispose();
                    
                    configuration = new System.Xml.XmlDocument();
                    // Any download or XML error here, including an unreachable server, drops to
                    // the outer catch, which offers another server.
                    configuration.LoadXml(total);

                    //get modpatches
                    try
                    {
                        // Each modupdate node needs from, to and url attributes. A missing or
                        // malformed one stops parsing at that node, keeps the patches already
                        // added, leaves the tabs hidden and only sets the status text, without
                        // changing server.
                        foreach (XmlNode node in configuration.SelectNodes(".//depository/modupdate"))
                        {
                            availablePatches.Add(new Patch(new System.Version(node.Attributes["from"].Value), new System.Version(node.Attributes["to"].Value), new Uri(node.Attributes["url"].Value)));
                        }
                        availablePatches.Sort();
                        // The tabs become visible only here, after the settings and patches have
                        // loaded.
                        tabControl2.Visible = true;
                        tabControl2.Enabled = true;
                    }
                    catch (Exception)
                    {
                        toolStripStatusLabel2.Text = "Error converting patch info";
                        toolStripStatusLabel2.ForeColor = Color.Red;
                    }
                }
            }
            catch (Exception)// Server not online
            {
                QuickChooseNewDownloadServer();
            }
        }

        private void QuickChooseNewDownloadServer()
        {
            // With more than one server, the user is asked for another. OK takes the chosen
            // server, and Abort opens the full settings dialog first; either way the flag icon is
            // updated and InitApplication(false) restarts against the new server. Any other result
            // throws OperationCanceledException so callers stop without replacing the status text.
            // With one server or none, only the message is shown.
            if(downloadServers.Count > 1)
            {
                frmQuickLocationChange quickLocationForm = new frmQuickLocationChange(downloadServers, int.Parse(ConfigurationManager.AppSettings["DownloadLocation"].ToString()));
                DialogResult dr = quickLocationForm.ShowDialog(this);
                if(dr == DialogResult.OK)
                {
                    activeDownloadServer = DownloadServer.GetActiveDownloadServer(downloadServers);
                    // Country EU selects the EU flag; every other value shows the NA flag.
                    if(activeDownloadServer.Country == "EU")
                    {
                        toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.eu;
                        toolStripStatusLabel7.ToolTipText = "You are downloading from the EU server: " + activeDownloadServer.Name;
                    }
                    else
                    {
                        toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.usa;
                        toolStripStatusLabel7.ToolTipText = "You are downloading from the NA server: " + activeDownloadServer.Name;
                    }
                    quickLocationForm.Dispose();
                    InitApplication(false);
                }
                else if(dr == DialogResult.Abort)
                {
                    frmManage manageForm = new frmManage(downloadServers);
                    manageForm.ShowDialog();
                    activeDownloadServer = DownloadServer.GetActiveDownloadServer(downloadServers);
                    if(activeDownloadServer.Country == "EU")
                    {
                        toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.eu;
                        toolStripStatusLabel7.ToolTipText = "You are downloading from the EU server: " + activeDownloadServer.Name;
                    }
                    else
                    {
                        toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.usa;
                        toolStripStatusLabel7.ToolTipText = "You are downloading from the NA server: " + activeDownloadServer.Name;
                    }
                    quickLocationForm.Dispose();
                    manageForm.Dispose();
                    InitApplication(false);
                }
                else
                {
                    quickLocationForm.Dispose();
                    toolStripStatusLabel2.Text = "No Download server is available.";
                    toolStripStatusLabel2.ForeColor = Color.Red;
                    label1.Text = "No Download server is available";
                    label1.TextAlign = ContentAlignment.MiddleCenter;
                    tabControl2.Enabled = false;
                    throw new OperationCanceledException("Error: " + "");
                }
            }
            else
            {
                toolStripStatusLabel2.Text = "No Download server is available.";
                toolStripStatusLabel2.ForeColor = Color.Red;
                label1.Text = "No Download server is available";
                label1.TextAlign = ContentAlignment.MiddleCenter;
                tabControl2.Enabled = false;
            }
        }

        private void GetActiveDownloadLocation()
        {
            try
            {
                // Resolves the active server from the list. When the list failed to load or the
                // chosen server is switched off, the status line and centre label show the
                // server's messages. If the list itself loaded, the user is offered another
                // server.
                activeDownloadServer = DownloadServer.GetActiveDownloadServer(downloadServers);
                if (!DownloadServer.Ready || !activeDownloadServer.ServerReady)
                {
                    toolStripStatusLabel2.Text = DownloadServer.Short_msg;
                    toolStripStatusLabel2.ForeColor = Color.Red;
                    label1.TextAlign = ContentAlignment.MiddleCenter;
                    tabControl2.Enabled = false;
                    // Long_msg marks line breaks with the two characters backslash and n, which
                    // are turned into real line breaks here.
                    label1.Text = DownloadServer.Long_msg.Replace("\\n", Environment.NewLine);
                    if (!activeDownloadServer.ServerReady) // probably server off
                    {
                        // A disabled server replaces that text with a prompt to pick another
                        // location.
                        label1.Text = "Server is disabled." + Environment.NewLine + "Select a different download location";
                    }
                    if (DownloadServer.Ready)
                    {
                        try
                        {
                            QuickChooseNewDownloadServer();
                        }
                        catch (Exception ex) when (!(ex is OperationCanceledException))
                        {
                            // Other failures are wrapped and rethrown, while
                            // OperationCanceledException passes through untouched to
                            // InitApplication.
                            throw new Exception("Error: " + ex.Message);
                        }
                    }
                    return;
                }
                else
                {
                    if(activeDownloadServer.Country == "EU")
                    {
                        toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.eu;
                        toolStripStatusLabel7.ToolTipText = "You are downloading from the EU server: " + activeDownloadServer.Name;
                    }
                    else
                    {
                        toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.usa;
                        toolStripStatusLabel7.ToolTipText = "You are downloading from the NA server: " + activeDownloadServer.Name;
                    }
                    return;
                }
            }
            catch (Exception ex) when (!(ex is OperationCanceledException))
            {
                // Shows E2 and rethrows so InitApplication stops; its own catch then writes its E1
                // text over this status.
                toolStripStatusLabel2.Text = "Unable to retrieve download locations - E2";
                toolStripStatusLabel2.ForeColor = Color.Red;
                label1.Text = "Failed loading download locations - E2";
                label1.TextAlign = ContentAlignment.MiddleCenter;
                tabControl2.Enabled = false;
                throw new Exception("Error: "+ ex.Message);
            }
        }

        public void CheckBackup()
        {
            // Boolean.Parse accepts only true or false, ignoring case and surrounding spaces;
            // other values throw back to InitApplication.
            backupEnabled = Boolean.Parse(ConfigurationManager.AppSettings["BackupBool"].ToString());
            backupOnly = Boolean.Parse(ConfigurationManager.AppSettings["BackupOnly"].ToString());
            if(backupEnabled)
            {
                toolStripStatusLabel6.Image = global::Mapinstaller.Properties.Resources.backupenabled;
                if(backupOnly == true)
                {
                    toolStripStatusLabel6.ToolTipText = "Backup only is enabled";
                }
                else
                {
                    toolStripStatusLabel6.ToolTipText = "Backup is enabled";
                }
                backupPath = ConfigurationManager.AppSettings["BackupLocation"].ToString();
            }
            else
            {
                // Clearing the image hides the backup indicator when backup is off.
                toolStripStatusLabel6.Image = null;
            }
            this.Refresh();
        }
        #endregion

        #region LevelList API
        private void UpdateMapList()
		{
			// Rebuilds the combo and changelog list from scratch each time, so it is called after
			// every install to refresh the installed marks.
			arrMapsInfo.Clear();

			gbInstall.Enabled = true;
			gbSelect.Enabled = true;

			// Create a web request
			Stream myStream = new WebClient().OpenRead(activeDownloadServer.Maplist);
			// Convert mapList to a string
			StreamReader reader = new StreamReader(myStream);
			string output = "";
			string total = "";
			do
			{
				output = reader.ReadLine();
				total += output;
			} while (output != null);
			myStream.Close();
			reader.Close();
			myStream.Dispose();
			reader.Dispose();
			// The map list is one comma-separated line of folder names. For example, "a_1,b_2,"
			// splits into a_1, b_2 and an empty entry that the empty check skips.
			total = total.Trim();
			cbMapList.Items.Clear();
			// Item 0 is a placeholder with image 3. Map items use image 1 when missing and 0 when
			// installed, and the install-all code counts image 1 items, so these indexes carry
			// meaning.
			cbMapList.Items.Add(new ImageComboItem("Select a map", 3));

			string[] arrMaps = total.Split(',');
			uninstalledMapsAvailable = false;
			// With no mod folder, only the placeholder is added and no selection is made.
			if(Directory.Exists(bfModDir))
			{
				for (int i = 0; i < arrMaps.Length; i++)
				{
					string s = arrMaps[i] as string;
					if(!string.IsNullOrEmpty(s))
					{
						// A map counts as installed when levels holds a folder with exactly the
						// same name. The == comparison is case-sensitive, so Map_1 and map_1
						// differ.
						DirectoryInfo di = new DirectoryInfo(bfModLevelsInstallDir);
						DirectoryInfo[] diA = di.GetDirectories();
						bool installed = false;
						for (int a = 0; a < diA.Length; a++)
						{
							DirectoryInfo dh = diA[a];
							if (dh.Name == s)
							{
								installed = true;
							}
						}
						if(installed == false)
						{
							cbMapList.Items.Add(new ImageComboItem(s, 1));
							uninstalledMapsAvailable = true;
						}
						else
						{
							cbMapList.Items.Add(new ImageComboItem(s, 0));
						}
						try
						{
							try
							{
								// The changelog file name is the map name up to its last
								// underscore, plus .txt; city_v2 fetches city.txt from MapFolder.
								// Names are expected to contain an underscore: without one,
								// LastIndexOf returns -1 and Substring throws out of this method.
								string maptxturl = configuration.SelectSingleNode(".//add[@key=\"MapFolder\"]").Attributes["value"].Value + "/" + s.Substring(0, s.LastIndexOf('_')) + ".txt";

                                myStream = new WebClient().OpenRead(new Uri(maptxturl));
                                reader = new StreamReader(myStream);
                                string mapinfo = reader.ReadToEnd();

                                // Only maps whose text downloads get a Map entry; a WebException
                                // just leaves that map without a changelog.
                                arrMapsInfo.Add(new Map(s, mapinfo));
                            }
							catch (WebException)
							{
							}
						}
						finally
						{
							myStream.Close();
							reader.Close();
							myStream.Dispose();
							reader.Dispose();
						}
					}
				}
				// Selecting the placeholder raises SelectedIndexChanged, which disables the single
				// install button and shows the news.
				cbMapList.SelectedIndex = 0;
				// Install all is offered only while at least one map is missing.
				if (uninstalledMapsAvailable)
				{
					this.btnInstallAll.Enabled = true;
				}
				else
				{
					this.btnInstallAll.Enabled = false;
				}
			}
		}
        #endregion

        #region Download and Setup Files
        // Threaded downloads
        public void DownloadAndInstallFile()
		{
			// Runs on myThread after btnInstall_Click has set mapUrl and filePath and created the
			// temp folder. It streams the zip in 4 KB chunks, updating pos for the timers. It then
			// either extracts the zip into the levels folder or, in backup-only mode, just keeps
			// the file.
			try
			{
				cbMapList.Enabled = false;
				button3.Enabled = false;
				button2.Enabled = false;
				// Create a web request and get the file
				this.btnCancelSingle.BringToFront();
				WebRequest wReq = System.Net.WebRequest.Create(mapUrl);
				WebResponse wResp = wReq.GetResponse();
				Stream s = wResp.GetResponseStream();

				// Without a Content-Length (-1 or 0), the total stays at 100000000, so the percent
				// math never divides by zero. With a real length of 8,000,000 and pos 2,000,000,
				// the display shows 25%.
				length = 100000000;
				pos = 0;
				if(!(wResp.ContentLength < 1))
				{
					length = wResp.ContentLength;
				}
				prbInstall.Maximum = 100;
				FileStream fs = new FileStream(filePath, System.IO.FileMode.Create);
				int n;
				byte[] read = new byte[4096];
				timerEnabled = true;
				timer1.Enabled = true;
				timer1.Start();
				timer3.Enabled = true;
				timer3.Start();
				// Read runs before the cancel check, so after a cancel one more chunk is read but
				// not written, and the loop ends with a partial file.
				while(!((n = s.Read(read, 0, 4096)) == 0) && !(cancelSingle))
				{
					fs.Write(read, 0, n);
					pos += n;
				}
				// The pause is longer than timer3's 50 ms interval, so a last progress tick can
				// show the final count before timerEnabled is cleared.
				Thread.Sleep(80);
				timerEnabled = false;
				s.Close();
				fs.Close();
				wReq.Abort();
				wResp.Close();
				// Puts the install button back on top of the cancel button that shares its place.
				this.btnCancelSingle.SendToBack();
				// Backup-only mode skips extraction, and cancelled downloads are never extracted.
				if(this.backupOnly == false)
				{

					if(cancelSingle)
					{
						lblProgress.Text = "Cancelled by user";
						prbInstall.Value = 0;
					}
					else
					{
						lblProgress.Text = "Map downloaded, Unzipping...";
						FastZip fastZip = new FastZip();
						// ExtractZip with an empty filter takes every entry and writes it under
						// levels, so the zip's own top folder becomes the map folder.
						fastZip.ExtractZip(filePath, bfModLevelsInstallDir, "");
						lblProgress.Text = "Map install finished.";
					}
				}
				if(backupEnabled && !cancelSingle)
				{
					try
					{
						// Copies the zip into backupPath under its own file name, overwriting an
						// older copy; a copy failure changes only the message.
						System.IO.File.Copy(filePath, backupPath + @"\" + System.IO.Path.GetFileName(filePath), true);
						if(backupOnly == true)
						{
							lblProgress.Text = "Map backup finished.";
						}
						else
						{
							lblProgress.Text = "Map install && backup finished.";
						}
					}
					catch (Exception)
					{
						if(backupOnly)
						{
							lblProgress.Text = "Could not move file to backup location!";
						}
						else
						{
							lblProgress.Text = "Map install finished. Could not move file to backup location!";
						}
					}
				}
				// Cleared here so the next download starts uncancelled.
				cancelSingle = false;
				this.btnInstall.Enabled = true;
				this.btnInstallAll.Enabled = true;
				this.btnInstallFullMod.Enabled = true;
				// Refreshing the list redraws the installed marks and resets the selection.
				UpdateMapList();
			}
			catch(System.Threading.ThreadAbortException )
			{
			}
			catch(WebException e)
			{
				// HTTP 401 gets a login message; other protocol errors and network errors show the
				// exception text.
				if(e.Status == WebExceptionStatus.ProtocolError)
				{
					if(((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
					{
						MessageBox.Show(this, "Username and/or password is not accepted. Please re-enter login", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on success and failure alike. The update button comes back only when
				// CheckModVersion found a patch, and the title loses its percentage.
				this.button3.Enabled = true;
				this.button2.Enabled = true;
				this.btnInstallFullMod.Enabled = true;
				if(modUpdateState == true)
				{
					this.btnInstallUpdateMod.Enabled = true;
				}
				this.cbMapList.Enabled = true;
				this.Text = "21CW Installer";
				this.cbMapList.SelectedIndex = 0;
				this.btnCancelSingle.SendToBack();
			}
		}
        #region All maps at once
        public void DownloadAndInstallAllFiles() //Extract all maps to install
        {
            // Installs every combo item marked missing (image 1), one after another. It uses the
            // same per-file steps as the single install and reuses pos, length and the map timers.
            try
            {
                int counttodownload = 0;
                int counttodownloadcur = 0;
                cbMapList.Enabled = false;
                this.btnCancelAll.BringToFront();
                button3.Enabled = false;
                button2.Enabled = false;
                // The first pass counts missing maps for the "Map x out of y" caption, such as Map
                // 2 out of 5.
                for (int i = 0; i < cbMapList.Items.Count; i++)
                {
                    if (((ImageComboItem)cbMapList.Items[i]).ImageIndex == 1)
                    {
                        counttodownload = counttodownload + 1;
                    }
                }
                for (int j = 0; j < cbMapList.Items.Count; j++)
                {
                    // Once cancelAll is set, this condition skips the remaining items rather than
                    // breaking out of the loop.
                    if (((ImageComboItem)cbMapList.Items[j]).ImageIndex == 1 && !cancelAll)
                    {
                        counttodownloadcur = counttodownloadcur + 1;
                        // Create a web request and get the file                    
                        gbInstall.Text = "Installing: Map " + counttodownloadcur + " out of " + counttodownload;
                        // Builds the zip URL and temp path from the item text, such as
                        // MapFolder/a_1.zip and temp\a_1.zip.
                        mapUrl = new Uri(configuration.SelectSingleNode(".//add[@key=\"MapFolder\"]").Attributes["value"].Value + "/" + ((ImageComboItem)cbMapList.Items[j]).Text  + ".zip");
                        filePath = Application.StartupPath + "\\temp\\" + ((ImageComboItem)cbMapList.Items[j]).Text + ".zip";

                        cbMapList.Enabled = false;
                        button3.Enabled = false;
                        WebRequest wReq = System.Net.WebRequest.Create(mapUrl);
                        WebResponse wResp = wReq.GetResponse();
                        Stream s = wResp.GetResponseStream();

                        length = 100000000;
                        pos = 0;
                        if (!(wResp.ContentLength < 1))
                        {
                            length = wResp.ContentLength;
                        }
                        prbInstall.Maximum = 100;
                        FileStream fs = new FileStream(filePath, System.IO.FileMode.Create);
                        int n;
                        byte[] read = new byte[4096];
                        timerEnabled = true;
                        timer1.Enabled = true;
                        timer1.Start();
                        timer3.Enabled = true;
                        timer3.Start();
                        btnCancelAll.BringToFront();
                        while (!((n = s.Read(read, 0, 4096)) == 0) && !(cancelAll))
                        {
                            fs.Write(read, 0, n);
                            pos += n;
                        }
                        // Same pause as the single download, so a last progress tick can run.
                        Thread.Sleep(80);
                        this.timerEnabled = false;
                        s.Close();
                        fs.Close();
                        wReq.Abort();
                        wResp.Close();
                        btnCancelAll.SendToBack(); 
                        if (backupOnly == false)
                        {
                                if (cancelAll)
                                {
                                    lblProgress.Text = "Cancelled by user";
                                }
                                else
                                {
                                    lblProgress.Text = "Map downloaded, Unzipping...";
                                    FastZip fastZip = new FastZip();
                                    fastZip.ExtractZip(filePath, bfModLevelsInstallDir, "");
                                    lblProgress.Text = "Map install finished.";
                                }
                        }
                        if (backupEnabled && !cancelAll)
                        {
                            try
                            {
                                File.Copy(filePath, backupPath + @"\" + Path.GetFileName(filePath), true);
                                if (backupOnly == true)
                                {
                                    lblProgress.Text = "Map backup finished.";
                                }
                                else
                                {
                                    lblProgress.Text = "Map install && backup finished.";
                                }
                            }
                            catch (Exception)
                            {
                                if (backupOnly)
                                {
                                    lblProgress.Text = "Could not move file to backup location!";
                                }
                                else
                                {
                                    lblProgress.Text = "Map install finished. Could not move file to backup location!";
                                }
                            }
                        }
                    }
                }
                // The cancel flag is cleared only here, after the loop, so a cancel stops the
                // current map and skips every later one.
                btnCancelAll.SendToBack();
                if (cancelAll)
                {
                    cancelAll = false;
                    prbInstall.Value = 0;
                    gbInstall.Text = "Cancelled by user";
                }
                else
                {
                    if (backupOnly == true)
                    {
                        gbInstall.Text = "All maps backed up.";
                    }
                    else
                    {
                        gbInstall.Text = "All maps installed";
                    }
                }
                // Single install stays off because UpdateMapList below reselects the placeholder.
                this.btnInstall.Enabled = false;
                this.cbMapList.Enabled = true;
                this.button3.Enabled = true;
                this.button2.Enabled = true;
                this.btnInstallFullMod.Enabled = true;
                if (modUpdateState == true)
                {
                    btnInstallUpdateMod.Enabled = true;
                }
                UpdateMapList();
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch (WebException e)
            {
                if (e.Status == WebExceptionStatus.ProtocolError)
                {
                    if (((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
                    {
                        MessageBox.Show(this, "Username and/or password is not accepted. Please re-enter login", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.button3.Enabled = true;
                this.button2.Enabled = true;
                this.btnInstallFullMod.Enabled = true;
                if (modUpdateState == true)
                {
                    this.btnInstallUpdateMod.Enabled = true;
                }
                this.cbMapList.Enabled = true;
                this.cbMapList.SelectedIndex = 0;
                this.Text = "21CW Installer";
            }
        }
        #endregion
        /// <summary>
        /// Runs on myThread after btnInstallFullMod_Click has set modFullUrl and modFullPath and
        /// the user confirmed removal. It downloads the full mod zip, deletes the existing mod
        /// folder including installed maps, extracts the zip into the Mods folder and writes the
        /// shortcut. It then backs the zip up and rechecks the version and map list.
        /// </summary>
        public void DownloadAndInstallFullMod()
		{
			// Map controls stay disabled for the whole install, since the mod folder is about to
			// be replaced.
			SwitchStateMapTab(false);
			this.btnInstallFullMod.Enabled = false;
			this.btnInstallUpdateMod.Enabled = false;

            try
			{
				cbMapList.Enabled = false;
				this.button3.Enabled = false;
				this.button2.Enabled = false;
				// Create a web request and get the file
				this.btnCancelFullMod.BringToFront();
				// Get the file
				WebRequest wReq = System.Net.WebRequest.Create(modFullUrl);
				WebResponse wResp = wReq.GetResponse();
				Stream s = wResp.GetResponseStream();

				// The same fallback total as the map download keeps timer5's percent math defined.
				modlength = 100000000;
				posmod = 0;
				if (!(wResp.ContentLength < 1))
				{
					modlength = wResp.ContentLength;
				}
				prbModInstall.Maximum = 100;
				// Each chunk below is appended, so any zip left from an earlier run must be
				// removed first; otherwise the new bytes would land after it.
				if (System.IO.File.Exists(modFullPath))
				{
					System.IO.File.Delete(modFullPath);
				}
				int n;
				byte[] read = new byte[1024];
				timerModEnabled = true;
				timerInstallModEnabled = false;
				timer4.Enabled = true;
				timer4.Start();
				timer5.Enabled = true;
				timer5.Start();
				// Reads 1 KB chunks and writes each through a freshly opened append stream that is
				// closed at once, so the file on disk is complete up to the last chunk at any
				// time.
				while (!((n = s.Read(read, 0, 1024)) == 0) && !(cancelFullMod))
				{
					posmod += n;

					FileStream fs1 = null;
					try
					{
						fs1 = System.IO.File.Open(modFullPath, System.IO.FileMode.Append, System.IO.FileAccess.Write);
						fs1.Write(read, 0, n);
					}
					finally
					{
						if (fs1 != null)
						{
							fs1.Close();
						}
					}
				}
				Thread.Sleep(80);
				timerModEnabled = false;
				// Switches timer5 from the percent bar to the animated bar while extracting.
				timerInstallModEnabled = true;
				s.Close();
				s.Dispose();
				wReq.Abort();
				wResp.Close();
				btnCancelFullMod.SendToBack(); 
				if(this.backupOnly == false)
				{
					if(cancelFullMod)
					{
						lblProgressMod.Text = "Cancelled by user";
						prbModInstall.Value = 0;
					}
					else
					{
						lblProgressMod.Text = "Mod downloaded, installing...";
						// Deletes the whole mod folder, levels included, before extracting, so
						// files absent from the new version do not remain.
						if(System.IO.Directory.Exists(bfModDir))
						{
							System.IO.Directory.Delete(bfModDir, true);
						}
						FastZip fastZip = new FastZip();
						// Extracts into Mods rather than into the mod folder, so the zip is
						// expected to contain the mod folder at its root.
						fastZip.ExtractZip(modFullPath, bfModInstallDir, "");
						lblProgressMod.Text = "Mod installation finished.";
						try
						{
							// Shortcut failures, such as missing shortcut settings, are ignored,
							// and the install still counts as finished.
							CreateShortcut();
						}
						catch
						{
						}
					}
				}
				if(backupEnabled && !cancelFullMod)
				{
					try
					{
						// The backup name embeds ModFullVersion; version 1.5 gives
						// 21CW_Full_V1.5.zip.
						System.IO.File.Copy(modFullPath, backupPath + @"\21CW_Full_V" + fullversionAvailable.ToString() + ".zip", true);
						if(backupOnly == true)
						{
							lblProgressMod.Text = "Full mod backup finished.";
						}
						else
						{
							lblProgressMod.Text = "Full mod install && backup finished.";
						}
					}
					catch
					{
						if(backupOnly)
						{
							lblProgressMod.Text = "Could not move file to backup location!";
						}
						else
						{
							lblProgressMod.Text = "Full mod install finished. Could not move file to backup location!";
						}
					}
				}
				timerInstallModEnabled = false;
				indeterminateProgressBar1.Stop();
				// Rechecking reads the new mod.desc and re-enables buttons; the map list is then
				// rebuilt against the fresh levels folder.
				CheckModVersion();
				UpdateMapList();
			}
			catch(System.Threading.ThreadAbortException )
			{
			}
			catch(WebException e)
			{
				if(e.Status == WebExceptionStatus.ProtocolError)
				{
					if(((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
					{
						MessageBox.Show(this, "Username and/or password is not accepted. Please re-enter login", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Map controls are re-enabled only if a mod folder exists after the attempt. They
				// stay off, for example, when extraction failed after the old folder was deleted.
				if(System.IO.Directory.Exists(bfModDir))
				{
					this.gbSelect.Enabled = true;
					this.gbInstall.Enabled = true;
					this.btnInstallAll.Enabled = uninstalledMapsAvailable;
					this.button3.Enabled = true;
					this.button2.Enabled = true;
					this.cbMapList.Enabled = true;
					this.cbMapList.SelectedIndex = 0;
				}
				this.btnInstallFullMod.Enabled = true;
				if(modUpdateState == true)
				{
					this.btnInstallUpdateMod.Enabled = true;
				}
				this.Text = "21CW Installer";
				this.cancelFullMod = false;
				this.btnCancelFullMod.SendToBack();
			}
		}

		/// <summary>
		/// Runs on myThread after btnInstallUpdateMod_Click chose a patch whose URL ends in .exe.
		/// The executable is downloaded to modUpdatePath and, unless in backup-only mode, started
		/// and waited for. The thread blocks until the patch installer exits; the version check
		/// then decides whether a further patch is offered.
		/// </summary>
		public void DownloadAndInstallPatchModExecutable()
		{
			try
			{
				cbMapList.Enabled = false;
				this.button3.Enabled = false;
				this.button2.Enabled = false;
				// Create a web request and get the file
				this.btnCancelUpdateMod.BringToFront();

				WebRequest wReq = System.Net.WebRequest.Create(modUpdateUrl);
				WebResponse wResp = wReq.GetResponse();
				Stream s = wResp.GetResponseStream();

				modlength = 100000000;
				posmod = 0;
				if (!(wResp.ContentLength < 1))
				{
					modlength = wResp.ContentLength;
				}
				prbModInstall.Maximum = 100;
                FileStream fs = new FileStream(modUpdatePath, System.IO.FileMode.Create);
                int n;
				byte[] read = new byte[4096];
				timerModEnabled = true;
				timerInstallModEnabled = false;
				timer4.Enabled = true;
				timer4.Start();
				timer5.Enabled = true;
				timer5.Start();
				while (!((n = s.Read(read, 0, 4096)) == 0) && !(cancelUpdateMod))
				{
                    fs.Write(read, 0, n);
					posmod += n;
				}
				Thread.Sleep(80);
				timerModEnabled = false;
				timerInstallModEnabled = true;
				s.Close();
                fs.Close();
                s.Dispose();
                fs.Dispose();
				wReq.Abort();
				wResp.Close();

				btnCancelUpdateMod.SendToBack(); 
				// Unlike the full mod path, a cancel here is checked before the backup-only
				// branch, so a cancelled patch is neither run nor backed up.
				if(cancelUpdateMod)
				{
					lblProgressMod.Text = "Cancelled by user";
					prbModInstall.Value = 0;
				}
				else
				{
					if(this.backupOnly == false)
					{
						lblProgressMod.Text = "Patch downloaded, executing patch installer...";
						System.Diagnostics.Process process = new System.Diagnostics.Process();
						process.StartInfo.FileName = modUpdatePath;
						process.Start();
						process.WaitForExit();
						lblProgressMod.Text = "Patch installation finished.";
						try
						{
							CreateShortcut();
						}
						catch
						{
						}
					}
					else
					{
						lblProgressMod.Text = "Patch downloaded, backing up...";
					}
					if(backupEnabled)
					{
						try
						{
							// The backup takes its file name from the last segment of the patch
							// URL; .../p_1_2.exe is stored as p_1_2.exe.
							System.IO.File.Copy(modUpdatePath, backupPath + @"\" + Path.GetFileName(modUpdateUrl.ToString()), true);
							if(backupOnly == true)
							{
								lblProgressMod.Text = "Patch backup finished.";
							}
							else
							{
								lblProgressMod.Text = "Patch install && backup finished.";
							}
						}
						catch (Exception)
						{
							if(backupOnly)
							{
								lblProgressMod.Text = "Could not move file to backup location!";
							}
							else
							{
								lblProgressMod.Text = "Patch install finished. Could not move file to backup location!";
							}
						}
					}
				}
				cancelUpdateMod = false;
				timerInstallModEnabled = false;
				indeterminateProgressBar1.Stop();
                // CheckModVersion re-enables the full-install button. If the next patch in a chain
                // exists, it also enables the update button with its new target.
                CheckModVersion();
				UpdateMapList();
			}
			catch(System.Threading.ThreadAbortException )
			{
			}
			catch(WebException e)
			{
				if(e.Status == WebExceptionStatus.ProtocolError)
				{
					if(((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.Unauthorized)
					{
						MessageBox.Show(this, "Username and/or password is not accepted. Please re-enter login", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					else
					{
						MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(Exception e)
			{
				MessageBox.Show(this, "Error: " + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Restores only the shared controls and leaves the mod buttons to CheckModVersion.
				this.button3.Enabled = true;
				this.button2.Enabled = true;
				this.cbMapList.Enabled = true;
				this.cbMapList.SelectedIndex = 0;
				this.Text = "21CW Installer";
				this.cancelUpdateMod = false;
				this.btnCancelUpdateMod.SendToBack();
			}
		}
		#endregion

		#region  Maplist Management
		private void cbMapList_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is the placeholder: it shows the server's News text, with backslash-n pairs
			// turned into line breaks, and disables single install.
			if(cbMapList.SelectedIndex == 0)
			{
				this.btnInstall.Enabled = false;
				this.richTextBox1.Visible = false;
				this.groupBox2.Text = "News";

				richTextBox1.Text = "";
				label2.Visible = true;
				label2.Text = configuration.SelectSingleNode(".//add[@key=\"News\"]").Attributes["value"].Value.Replace("\\n", Environment.NewLine);
				return;
			}
			else
			{
				this.btnInstall.Enabled = true;
			}
			bool showInfo = false;
			// Matches by the combo's displayed text; if several entries share a name, the last one
			// wins.
			foreach (Map s in arrMapsInfo)
			{
				if(s.name == this.cbMapList.Text)
				{
					richTextBox1.Text = "\n" + s.info + "\n";
					showInfo = true;
				}
			}
			if(showInfo)
			{
				richTextBox1.Visible = true;
				this.groupBox2.Text = "Changelog";
				label2.Visible = false;
			}
			else
			{
				// With no changelog, the news label comes back with whatever text it last held.
				this.richTextBox1.Visible = false;
				this.groupBox2.Text = "News";
				richTextBox1.Text = "";
				label2.Visible = true;
			}
		}
		#endregion

		#region Switch tab
		private void tabControl2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Resizes the window to fit the active tab: 427x317 with a 420x265 tab area for Maps,
			// and 427x256 with 420x207 for Mod.
			if(tabControl2.SelectedIndex == 0)
			{
				this.Size = new Size(427, 317);
				this.tabControl2.Size = new System.Drawing.Size(420, 265);
				tabControl2.Refresh();
			}
			else
			{
				this.Size = new Size(427, 256);
				this.tabControl2.Size = new System.Drawing.Size(420, 207);
				tabControl2.Refresh();
			}
		}
		#endregion

		#region Shortcut
		private void CreateShortcut()
		{
			// Skipped when the DesktopIcon setting is false.
			if(shortcutEnabled == true)
			{
				CreateShortcut(configuration, bfInstallDir, bfModDir);
			}
		}

		// The settings dialog creates the same shortcut on request.
		internal static void CreateShortcut(XmlDocument configuration, string bfInstallDir, string bfModDir)
		{
			// Writes a desktop .lnk through the Windows Script Host COM object. The name and
			// description come from ShortcutName; the target is ShortcutExe under the game folder,
			// started in that folder with ShortcutParams; the icon is ShortcutIcon inside the mod
			// folder. ShortcutName X gives Desktop\X.lnk. A missing key throws to the caller,
			// except for the icon, whose errors are ignored.
			IWshRuntimeLibrary.WshShellClass WshShell = new IWshRuntimeLibrary.WshShellClass();
			IWshRuntimeLibrary.IWshShortcut MyShortcut = (IWshRuntimeLibrary.IWshShortcut)WshShell.CreateShortcut(Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\" + configuration.SelectSingleNode(".//add[@key=\"ShortcutName\"]").Attributes["value"].Value + ".lnk");
			MyShortcut.TargetPath = bfInstallDir + "\\" + configuration.SelectSingleNode(".//add[@key=\"ShortcutExe\"]").Attributes["value"].Value;
			MyShortcut.WorkingDirectory = bfInstallDir;
			MyShortcut.Arguments = configuration.SelectSingleNode(".//add[@key=\"ShortcutParams\"]").Attributes["value"].Value;
			MyShortcut.Description = configuration.SelectSingleNode(".//add[@key=\"ShortcutName\"]").Attributes["value"].Value;
			try
			{
				MyShortcut.IconLocation = bfModDir + "\\" + configuration.SelectSingleNode(".//add[@key=\"ShortcutIcon\"]").Attributes["value"].Value;
			}
			catch
			{
			}
			// Nothing reaches disk until Save.
			MyShortcut.Save();
		}
		#endregion

		#region Availability checks
		// Checks for updates of the mapinstaller
		private void CheckForUpdate()
		{
			// Runs once on myUpdateThread. It removes setup files left by a previous update and
			// reads the UpdateVersionList file as version,url. When that version is newer than the
			// running assembly, it downloads the zip, extracts it into the program folder, starts
			// Setup.exe and exits the application.
			bool downloadingUpdate = false;
			try
			{
				// First remove the previous executable for the update.
				if(System.IO.File.Exists(Application.StartupPath + @"\Setup.Exe"))
				{
					// Each delete is attempted separately and failures are ignored, so a locked
					// file does not stop the check.
					try
					{
						System.IO.File.Delete(Application.StartupPath + @"\Setup.Exe");
					}
					catch {}
				}
				if(System.IO.File.Exists(Application.StartupPath + @"\Setup.msi"))
				{
					try
					{
						System.IO.File.Delete(Application.StartupPath + @"\Setup.msi");
					}
					catch {}
				}
				if(System.IO.File.Exists(Application.StartupPath + @"\data.msi"))
				{
					try
					{
						System.IO.File.Delete(Application.StartupPath + @"\data.msi");
					}
					catch {}
				}
				// Create a web request
				Stream myStream = new WebClient().OpenRead(ConfigurationManager.AppSettings["UpdateVersionList"].ToString());
				// Convert versionInfo to a string
				StreamReader reader = new StreamReader(myStream);
				string output = "";
				string total = "";
				do
				{
					output = reader.ReadLine();
					total += output;
				} while (output != null);
				myStream.Close();
				reader.Close();
				myStream.Dispose();
				reader.Dispose();
				// Only the first two fields are used: index 0 is the version and index 1 the
				// download address.
				string[] updatearr = total.Split(',');
				System.Version averion = new System.Version(updatearr[0]);
				// Version compares component by component, so 2.1 is newer than 2.0.5. An equal or
				// older list version leaves the installer as it is.
				if(averion > this.appversion)
				{
					// Disables the tabs so no install starts while the update downloads. The
					// MessageBox shown from this thread has no owner window.
					this.tabControl2.Enabled = false;
					downloadingUpdate = true;
					MessageBox.Show("There is an update available for the installer." + Environment.NewLine + "The installer will download the update and will start the installation after you pressed OK.", "Update!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					// Create a web request and get the file
					WebRequest wReq = System.Net.WebRequest.Create(updatearr[1]);
					WebResponse wResp = wReq.GetResponse();
					Stream s = wResp.GetResponseStream();

					long incomingbytes = 0;
					FileStream fs = new FileStream(Application.StartupPath + @"\update.zip", System.IO.FileMode.Create);
					int n;
					byte[] read = new byte[4096];
					while (!((n = s.Read(read, 0, 4096)) == 0))
					{
						fs.Write(read, 0, n);
						incomingbytes += n;
					}
					Thread.Sleep(80);
					s.Close();
					fs.Close();
					wReq.Abort();
					wResp.Close();
					FastZip fastZip = new FastZip();
					fastZip.ExtractZip(Application.StartupPath + @"\update.zip", Application.StartupPath, "");
					try
					{
						System.IO.File.Delete(Application.StartupPath + @"\update.zip");
					}
					catch
					{
					}
                    Process process = new Process();
                    process.StartInfo.FileName = "Setup.exe";
					
                    process.Start();
					// Application.Exit closes the form once setup has been launched.
					Application.Exit();
				}
			}
			catch (WebException e)
			{
				// A 404 from the version list or the update zip is reported. Other web errors
				// re-enable the tabs only if a download had begun, while any non-web error
				// re-enables them unconditionally.
				if (e.Status == WebExceptionStatus.ProtocolError && ((HttpWebResponse)e.Response).StatusCode == HttpStatusCode.NotFound)
				{
					//No update online
					MessageBox.Show("Update could not be found on the server (404 - Not Found)." + Environment.NewLine + "Please contact an admin.", "Update not found!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (downloadingUpdate)
				{
					tabControl2.Enabled = true;
				}
			}
			catch
			{
				tabControl2.Enabled = true;
			}
		}

		#region Mod Version
		private bool CheckModVersion()
		{
			// Reads the online version settings, then compares the installed mod.desc version with
			// ModVersion and sets labels, icons, the update button and modUpdateState to match. It
			// returns false only when the mod folder is missing, which also disables the map tab.
			// Every other outcome, read failures included, returns true so InitApplication goes on
			// to list maps.
			bool modUpdateSupported = false;
			// Full install is re-enabled first; the catch below turns it off again if the settings
			// cannot be read.
			btnInstallFullMod.Enabled = true;
			string tempModVersion = "";
			btnInstallUpdateMod.ForeColor = Color.Black;
			try
			{
				tempModVersion = configuration.SelectSingleNode(".//add[@key=\"ModVersion\"]").Attributes["value"].Value;
				modUpdateSupported = Boolean.Parse(configuration.SelectSingleNode(".//add[@key=\"ModUpdateAllowed\"]").Attributes["value"].Value);
				fullversionAvailable = new Version(configuration.SelectSingleNode(".//add[@key=\"ModFullVersion\"]").Attributes["value"].Value);
				label7.Text = tempModVersion;
				btnInstallFullMod.Text = "Full installation" + Environment.NewLine + fullversionAvailable;
			}
			catch
			{
				// Could not check version online. LAN prob most likely
				btnInstallFullMod.Enabled = false;
				btnInstallUpdateMod.Enabled = false;
				toolStripStatusLabel2.Text = "Unable to verify mod version online";
				toolStripStatusLabel2.ForeColor = Color.Red;
			}
			if (Directory.Exists(bfModDir))
			{
				DirectoryInfo di = new DirectoryInfo(bfModLevelsInstallDir);
				if(!di.Exists)
				{
					// Creates an empty levels folder so UpdateMapList can list it.
					di.Create();
				}
				if (File.Exists(bfModDir + @"\mod.desc"))
				{
					try
					{
						XmlDocument doc = new XmlDocument();
						doc.Load(bfModDir + @"\mod.desc");
						// Takes the first version element of mod.desc, trimmed.
						label6.Text = doc.GetElementsByTagName("version")[0].InnerText.Trim();
						// Both versions start as Version() (0.0), so an unparsable value still
						// compares. An Unknown installed version counts as 0.0, and any online
						// version is then newer.
						installedversion = new Version();
						availableversion = new Version();
						try
						{
							installedversion = new Version(label6.Text);
						}
						catch
						{
							label6.Text = "Unknown";
						}
						try
						{
							availableversion = new Version(tempModVersion);
						}
						catch
						{
							label7.Text = "Unknown";
						}
						if (availableversion > installedversion)
						{
							label5.Text = "New mod version released!";
							label5.ForeColor = Color.Red;
							this.tabControl2.SelectedTab = tabControl2.TabPages[1];
							toolStripStatusLabel2.Text = "New mod version released!";
							toolStripStatusLabel2.ForeColor = Color.Red;
							if(modUpdateSupported)
							{
								// With updates allowed but an empty patch list, the update button
								// and modUpdateState keep their previous values.
								if(availablePatches.Count != 0)
								{
									// GetCorrectPatch picks a patch from the installed version. If
									// its target is the online version, the button offers a direct
									// update; otherwise it offers an intermediate step. With
									// installed 1.2, online 1.4 and a 1.2-to-1.3 patch, the button
									// shows Update first to 1.3.
									Patch patch = Patch.GetCorrectPatch(availablePatches, installedversion, availableversion);
									if(patch != null)
									{
										this.btnInstallUpdateMod.Enabled = true;
										if(patch.versionTo == availableversion)
										{
											btnInstallUpdateMod.Text = "Update version to " + Environment.NewLine + patch.versionTo.ToString();
										}
										else
										{
											btnInstallUpdateMod.Text = "Update first to " + Environment.NewLine + patch.versionTo.ToString();
										}
										btnInstallUpdateMod.Focus();
										this.btnInstallUpdateMod.ForeColor = Color.Red;
										modUpdateState = true;
									}
									else
									{
										this.btnInstallUpdateMod.Enabled = false;
										modUpdateState = false;
										toolStripStatusLabel2.Text = "No patch available for your version. Only full install allowed.";
									}
								}
							}
							else
							{
								this.btnInstallUpdateMod.Enabled = false;
								modUpdateState = false;
								toolStripStatusLabel2.Text = "Mod update available! Only full installation is allowed.";
							}
							pictureBox1.Image = global::Mapinstaller.Properties.Resources.error;
						}
						else
						{
							// Equal versions mean the mod is up to date.
							if (availableversion == installedversion)
							{
								label5.Text = "Installed mod version is up to date";
								toolStripStatusLabel2.Text = "Installed mod version is up to date";
								toolStripStatusLabel2.ForeColor = Color.Black;
								label5.ForeColor = Color.Black;
								pictureBox1.Image = global::Mapinstaller.Properties.Resources.check;
								modUpdateState = false;
							}
							else
							{
								// Local version higher than online version....
								if(!(label6.Text.Equals("Unknown")) && !(label7.Text.Equals("Unknown")))
								{
									// An installed version newer than the online one still gets
									// the check icon, unless either version was unreadable.
									pictureBox1.Image = global::Mapinstaller.Properties.Resources.check;
								}
								else
								{
									label5.Text = "-";
								}
								modUpdateState = false;
							}
						}
					}
					catch
					{
						// An unreadable mod.desc leaves the status as unknown without disabling
						// anything.
						label6.Text = "-";
						modUpdateState = false;
					}
				}
				else
				{
					label6.Text = "-";
				}
			}
			else
			{
				// No mod folder: everything map-related stays disabled until a full install
				// creates it.
				label5.ForeColor = Color.Red;
				label5.Text = "Mod is not installed.";
				label6.Text = "Not installed";
				toolStripStatusLabel2.Text = "Mod is not installed";
				toolStripStatusLabel2.ForeColor = Color.Red;
				pictureBox1.Image = global::Mapinstaller.Properties.Resources.error;
                SwitchStateMapTab(false);
				return false;
			}
			return true;
		}
        #endregion
        #endregion
        #endregion

		#region Objects Management
		#region SubRoutines
		private void SwitchStateMapTab(bool state)
		{
			// Enables or disables the map tab's selection, progress, install and Settings controls
			// together; the refresh button lives inside gbSelect and follows it.
			this.gbSelect.Enabled = state;
			this.gbInstall.Enabled = state;
			this.button2.Enabled = state;
			this.btnInstall.Enabled = state;
			this.btnInstallAll.Enabled = state;
		}
		#endregion

		#region Buttons / UI
		private void linklabel2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens the backup folder through the shell.
			Process.Start(backupPath);
		}

		// Downloads the selected map
		private void btnInstall_Click(object sender, EventArgs e)
		{
			try
			{
				// All install buttons go off before the worker starts and are restored by its
				// finally block.
				btnInstall.Enabled = false;
				btnInstallAll.Enabled = false;
				btnInstallFullMod.Enabled = false;
				btnInstallUpdateMod.Enabled = false;
				if(cbMapList.SelectedIndex != 0)
				{
					if (!Directory.Exists(Application.StartupPath + "\\temp\\"))
					{
						Directory.CreateDirectory(Application.StartupPath + "\\temp\\");
					}
					// Build the complete URL
					mapUrl = new Uri(configuration.SelectSingleNode(".//add[@key=\"MapFolder\"]").Attributes["value"].Value + "/" + cbMapList.SelectedItem.ToString() + ".zip");
					// The URL and temp file come from the item's string form, such as
					// MapFolder/a_1.zip and temp\a_1.zip. Both fields must be set before the
					// thread starts, because it reads them.
					filePath = Application.StartupPath + "\\temp\\" + cbMapList.SelectedItem.ToString() + ".zip";

					myThread = new System.Threading.Thread(new ThreadStart(DownloadAndInstallFile));
					myThread.IsBackground = true;
					myThread.Start();
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			catch (Exception e1)
			{
				MessageBox.Show(this, "Error: " + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnInstallFullMod_Click(object sender, EventArgs e)
		{
			try
			{
				// Sets our URL and the filepath.
				modFullUrl = new Uri(configuration.SelectSingleNode(".//add[@key=\"ModFull\"]").Attributes["value"].Value);
				// Uses the fixed temp name FULL.zip; the worker deletes any earlier copy before
				// writing.
				modFullPath = Application.StartupPath + @"\temp\FULL.zip";
				// Opens the response only to read Content-Length for the size prompt, then aborts
				// it; 52,428,800 bytes shows as 50.00MB.
				WebRequest wReq = System.Net.WebRequest.Create(modFullUrl);
				WebResponse wResp = wReq.GetResponse();
				DialogResult dr = MessageBox.Show("The mod is " + (Convert.ToDouble(wResp.ContentLength) / 1024 / 1024).ToString("0.00", CultureInfo.InvariantCulture) + "MB. Previous installation of the mod, including levels, will be removed." + Environment.NewLine + Environment.NewLine + "Do you want to continue?", "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(dr == DialogResult.No)
				{
					wReq.Abort();
					wResp.Close();
					return;
				}
				else
				{
					wReq.Abort();
					wResp.Close();
					if (!Directory.Exists(Application.StartupPath + "\\temp\\"))
					{
						Directory.CreateDirectory(Application.StartupPath + "\\temp\\");
					}
					
					// The animated bar starts now but stays hidden until timer5 sees
					// timerInstallModEnabled after the download.
					this.indeterminateProgressBar1.Start();
					myThread = new System.Threading.Thread(new ThreadStart(DownloadAndInstallFullMod));
					myThread.IsBackground = true;
					myThread.Start();
				}
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			catch (Exception e1)
			{
				MessageBox.Show(this, "Error: " + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnInstallUpdateMod_Click(object sender, EventArgs e)
		{
			try
			{
				SwitchStateMapTab(false);
				this.btnInstallFullMod.Enabled = false;
				this.btnInstallUpdateMod.Enabled = false;
                // Chooses the same patch CheckModVersion offered. A null result makes patch.url
                // throw, which the catch reports before restoring the buttons.
                Patch patch = Patch.GetCorrectPatch(availablePatches, installedversion, availableversion);
				modUpdateUrl = patch.url;
				WebRequest wReq = System.Net.WebRequest.Create(modUpdateUrl);
				WebResponse wResp = wReq.GetResponse();
				DialogResult dr = MessageBox.Show("The update is " + (Convert.ToDouble(wResp.ContentLength) / 1024 / 1024).ToString("0.00", CultureInfo.InvariantCulture) + "MB. Do you want to continue?", "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(dr == DialogResult.No)
				{
					wReq.Abort();
					wResp.Close();
					SwitchStateMapTab(true);
					this.btnInstallFullMod.Enabled = true;
					this.btnInstallUpdateMod.Enabled = true;
					return;
				}
				else
				{
					wReq.Abort();
					wResp.Close();
					if (!Directory.Exists(Application.StartupPath + "\\temp\\"))
					{
						Directory.CreateDirectory(Application.StartupPath + "\\temp\\");
					}
					// Only URLs ending in .exe (case-sensitive) are installed; any other patch
					// type just restores the buttons.
					if(patch.url.ToString().EndsWith(".exe"))
					{
						modUpdatePath = Application.StartupPath + "\\temp\\PATCH.exe";
						this.indeterminateProgressBar1.Start();
						myThread = new System.Threading.Thread(new ThreadStart(DownloadAndInstallPatchModExecutable));
						myThread.IsBackground = true;
						myThread.Start();
					}
					else
					{
						SwitchStateMapTab(true);
						this.btnInstallFullMod.Enabled = true;
						this.btnInstallUpdateMod.Enabled = true;
					}
				}
            }
            catch (System.Threading.ThreadAbortException)
            {
            }
            catch(Exception e1)
			{
				MessageBox.Show(this, "Error: " + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				SwitchStateMapTab(true);
				this.btnInstallFullMod.Enabled = true;
				this.btnInstallUpdateMod.Enabled = true;
			}
		}
		

		private void button1_Click(object sender, EventArgs e)
		{
			frmAbout aboutDialog = new frmAbout();
			aboutDialog.ShowDialog();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// Any result other than Cancel means settings were saved, so initialisation reruns
			// without rebuilding the server list.
			frmManage manageDialog = new frmManage(configuration, downloadServers, DownloadServer.SelectedId);
			DialogResult dr = manageDialog.ShowDialog();
			if(dr != DialogResult.Cancel) // resets the app if something has been saved in the settings.
			{
				InitApplication(false);
			}
		}

		private void button3_Click(object sender, EventArgs e)
		{
			try
			{
				// Reloads the map list, then locks refresh for 5 seconds through timer2.
				UpdateMapList();
			}
			catch (Exception e1)
			{
				MessageBox.Show(this, "Error: " + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			button3.Enabled = false;
			timer2.Enabled = true;
			timer2.Start();
		}

		// Downloads all maps missing at once
		private void button4_Click(object sender, EventArgs e)
		{
			int counttodownload = 0;
			for (int i = 0; i < cbMapList.Items.Count; i++)
			{
				if (((ImageComboItem)cbMapList.Items[i]).ImageIndex == 1)
				{
					counttodownload = counttodownload + 1;
				}
			}
			// Asks for confirmation only when more than one map is missing; a single missing map
			// starts at once.
			if(counttodownload > 1)
			{
				DialogResult dr = MessageBox.Show("There are " + counttodownload + " uninstalled maps available. Do you want to continue?", "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if(dr == DialogResult.No)
				{
					return;
				}
			}
			try
			{
				btnInstall.Enabled = false;
				btnInstallAll.Enabled = false;
				btnInstallFullMod.Enabled = false;
				btnInstallUpdateMod.Enabled = false;
				if (!Directory.Exists(Application.StartupPath + "\\temp\\"))
				{
					Directory.CreateDirectory(Application.StartupPath + "\\temp\\");
				}
                myThread = new System.Threading.Thread(new ThreadStart(DownloadAndInstallAllFiles));
				myThread.IsBackground = true;
				myThread.Start();
			}
			catch (System.Threading.ThreadAbortException)
			{
			}
			catch (Exception e1)
			{
				MessageBox.Show(this, "Error: " + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		// Sets variables to true if user wishes to Cancel the download
		private void btnCancelSingle_Click(object sender, EventArgs e)
		{
			this.cancelSingle = true;
		}

		private void btnCancelAll_Click(object sender, EventArgs e)
		{
			this.cancelAll = true;
		}

		private void btnCancelUpdateMod_Click(object sender, EventArgs e)
		{
			this.cancelUpdateMod = true;
		}

		private void btnCancelFullMod_Click(object sender, EventArgs e)
		{
			this.cancelFullMod = true;
		}
        #endregion

        #region Timer and progress

        void timer1_Tick(object sender, EventArgs e)
		{
			// Every 4 seconds, bytes since the last tick / 4 / 1024 gives KB/s, so 2,048,000 new
			// bytes shows 500 KB/s. A negative difference, as when pos restarts at 0 for the next
			// map, is shown as 0.
			if(timerEnabled == true)
			{
				long currentspeed = (pos - oldcountbytes) / 4 / 1024;
				if(currentspeed < 0 )
				{
					currentspeed = 0;
				}
				this.lblSpeed.Text = currentspeed.ToString() + " KB/s";
				oldcountbytes = pos;
			}
			else
			{
				this.lblSpeed.Text = " KB/s";
				// When idle, resets the baseline so the next download starts from 0.
				oldcountbytes = 0;
			}
			this.lblSpeed.Refresh();
		}

		void timer2_Tick(object sender, EventArgs e)
		{
			// Ends the 5-second refresh lockout started by button3_Click.
			this.button3.Enabled = true;
			timer2.Stop();
			timer2.Enabled = false;
		}

		void timer3_Tick(object sender, EventArgs e)
		{
			if(timerEnabled == true)
			{
				// Every 50 ms, computes the integer percent pos*100/length; 3,000,000 of
				// 12,000,000 bytes is 25%. Math.Min keeps the bar value within its maximum of 100.
				this.prbInstall.Value = Convert.ToInt32(Math.Min(pos * 100 / length, 100));
				lblProgress.Text = ((Convert.ToDouble(pos) / 1024 / 1024).ToString("0.00", CultureInfo.InvariantCulture) + "MB of " + (Convert.ToDouble(length) / 1024 / 1024).ToString("0.00", CultureInfo.InvariantCulture) + "MB (" + (pos * 100 / length).ToString() + "%)");
				this.Text = "21CW Installer - " + (pos * 100 / length).ToString() + "%";
			}
		}

		void timer4_Tick(object sender, EventArgs e)
		{
			if(timerModEnabled == true)
			{
				// Same speed calculation, for mod and patch downloads.
				long currentspeed = (posmod - oldmodcountbytes) / 4/ 1024;
				if(currentspeed < 0 )
				{
					currentspeed = 0;
				}
				this.lblModSpeed.Text = currentspeed.ToString() + " KB/s";
				oldmodcountbytes = posmod;
			}
			else
			{
				this.lblModSpeed.Text = " KB/s";
				oldmodcountbytes = 0;
			}
			this.lblModSpeed.Refresh();
		}

		void timer5_Tick(object sender, EventArgs e)
		{
			if(timerModEnabled == true)
			{
				// Same percent calculation as timer3, using posmod and modlength.
				this.prbModInstall.Value = Convert.ToInt32(Math.Min(posmod * 100 / modlength, 100));
				lblProgressMod.Text = ((Convert.ToDouble(posmod) / 1024 / 1024).ToString("0.00", CultureInfo.InvariantCulture) + "MB of " + (Convert.ToDouble(modlength) / 1024 / 1024).ToString("0.00", CultureInfo.InvariantCulture) + "MB (" + (posmod * 100 / modlength).ToString() + "%)");
				this.Text = "21CW Installer - " + (posmod * 100 / modlength).ToString() + "%";
			}
			// Shows the animated bar instead of the percent bar while a mod or patch is being
			// installed.
			if(timerInstallModEnabled == true)
			{
				this.indeterminateProgressBar1.Visible = true;
				this.prbModInstall.Visible = false;
			}
			else
			{
				this.indeterminateProgressBar1.Visible = false;
				this.prbModInstall.Visible = true;
			}
		}
		#endregion

        private void button1_Click_1(object sender, EventArgs e)
        {
            // Resizes to 426x304, the size also kept in the form's Tag.
            this.Size = new Size(426, 304);       
        }

        private void toolStripStatusLabel7_Click(object sender, EventArgs e)
        {
            // Lets the user change download server from the flag icon, then updates the icon and
            // reruns initialisation against the new server.
            frmManage manageForm = new frmManage(downloadServers);
            manageForm.ShowDialog();
            activeDownloadServer = DownloadServer.GetActiveDownloadServer(downloadServers);
            if (activeDownloadServer.Country == "EU")
            {
                toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.eu;
                toolStripStatusLabel7.ToolTipText = "You are downloading from the EU server: " + activeDownloadServer.Name;
            }
            else
            {
                toolStripStatusLabel7.Image = global::Mapinstaller.Properties.Resources.usa;
                toolStripStatusLabel7.ToolTipText = "You are downloading from the NA server: " + activeDownloadServer.Name;
            }
            manageForm.Dispose();
            InitApplication(false);
        }
	}
	#endregion
}
