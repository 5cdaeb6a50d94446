/*
 * Settings dialog with two modes. The one-argument constructor shows only the download-location
 * box and shrinks the form to fit. The full constructor also loads backup and desktop options from
 * appSettings, finds the game's folder in the registry and, when a configuration is given, lists
 * the mod's level folders as installed maps. Save writes the chosen server id, plus the other
 * options in full mode, into the exe config and sets OK. Deleting maps removes their folders at
 * once and turns a later Cancel into Retry.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;

namespace MapInstaller
{
    /// <summary>
    /// The settings: download location, backup, desktop icon and the installed maps. What is saved
    /// goes into the exe's config; the caller starts over on any result but Cancel.
    /// </summary>
    public partial class frmManage : Form
    {
        /// <summary>
        /// Read for the ModName key and passed to frmMain.CreateShortcut; it stays null in
        /// location-only mode.
        /// </summary>
        private XmlDocument configuration;
        private string bfInstallDir;
        private string bfModDir;
        /// <summary>
        /// Ends in a backslash so a map folder name can be appended directly.
        /// </summary>
        private string bfModLevelsInstallDir;
        /// <summary>
        /// Keeps btnSave from writing options whose controls were hidden and never loaded.
        /// </summary>
        private bool locationOnly;
        /// <summary>
        /// Read by OnFormClosing to change the dialog result.
        /// </summary>
        private bool mapsDeleted;

        /// <summary>
        /// The download location alone.
        /// </summary>
        public frmManage(ArrayList downloadServers)
        {
            InitializeComponent();
            // This relies on the shared SelectedId having been set before the dialog opens.
            FillLocations(downloadServers, DownloadServer.SelectedId);
            locationOnly = true;
            gbBackup.Visible = false;
            gbDesktop.Visible = false;
            gbMaps.Visible = false;
            // With the designer sizes, the buttons' top becomes 56 + 6 = 62 and the client height
            // 62 + 23 + 8 = 93.
            btnSave.Top = gbLocation.Bottom + 6;
            btnCancel.Top = btnSave.Top;
            ClientSize = new System.Drawing.Size(ClientSize.Width, btnSave.Bottom + 8);
        }

        public frmManage(XmlDocument configuration, ArrayList downloadServers, int selectedId)
        {
            InitializeComponent();
            this.configuration = configuration;
            FillLocations(downloadServers, selectedId);
            // If any of these keys is missing or not true or false, bool.Parse throws and the
            // dialog is never built.
            cbBackup.Checked = bool.Parse(ConfigurationManager.AppSettings["BackupBool"]);
            cbBackupOnly.Checked = bool.Parse(ConfigurationManager.AppSettings["BackupOnly"]);
            txtBackupLocation.Text = ConfigurationManager.AppSettings["BackupLocation"];
            cbDesktopIcon.Checked = bool.Parse(ConfigurationManager.AppSettings["DesktopIcon"]);
            bfInstallDir = GetInstallDir();
            // Both the map list and shortcut creation need the install folder and the mod name;
            // without either, the list stays empty and the shortcut button is disabled.
            bool modKnown = bfInstallDir != null && configuration != null;
            if (modKnown)
            {
                // The XPath finds the first add element keyed ModName anywhere in the document;
                // with none, SelectSingleNode returns null and this line throws.
                bfModDir = bfInstallDir + "\\Mods\\" + configuration.SelectSingleNode(".//add[@key=\"ModName\"]").Attributes["value"].Value;
                bfModLevelsInstallDir = bfModDir + "\\levels\\";
                FillMaps();
            }
            btnShortcut.Enabled = modKnown;
        }

        private void FillLocations(ArrayList downloadServers, int selectedId)
        {
            foreach (DownloadServer server in downloadServers)
            {
                cbLocation.Items.Add(server);
                // If no server matches, nothing is selected and Save leaves the location
                // unchanged.
                if (server.Id == selectedId)
                {
                    cbLocation.SelectedItem = server;
                }
            }
        }

        private void FillMaps()
        {
            // Clearing first lets this run again after a deletion.
            lbMaps.Items.Clear();
            if (Directory.Exists(bfModLevelsInstallDir))
            {
                // Each subfolder of levels counts as one map, listed by folder name; plain files
                // are ignored.
                foreach (DirectoryInfo map in new DirectoryInfo(bfModLevelsInstallDir).GetDirectories())
                {
                    lbMaps.Items.Add(map.Name);
                }
            }
        }

        // The game's folder as frmMain finds it, or null.
        private static string GetInstallDir()
        {
            // The 64-bit registry view's key is tried first, then the plain one. If a key exists
            // without an InstallDir value, GetValue returns null and ToString throws.
            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\Electronic Arts\\EA Games\\Battlefield 2");
            if (registryKey == null)
            {
                registryKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Electronic Arts\\EA Games\\Battlefield 2");
            }
            return registryKey == null ? null : registryKey.GetValue("InstallDir").ToString();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // The folder browser opens at the path already typed.
            dialog.SelectedPath = txtBackupLocation.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtBackupLocation.Text = dialog.SelectedPath;
            }
        }

        private void btnShortcut_Click(object sender, EventArgs e)
        {
            try
            {
                // Any failure is shown in a message box, and the dialog stays open.
                frmMain.CreateShortcut(configuration, bfInstallDir, bfModDir);
                MessageBox.Show(this, "The desktop shortcut has been created.", "Shortcut", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "Error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // With nothing selected there is no prompt and nothing changes.
            if (lbMaps.SelectedItems.Count == 0)
            {
                return;
            }
            DialogResult dr = MessageBox.Show(this, "Delete " + lbMaps.SelectedItems.Count + " map(s)?", "Delete maps?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dr == DialogResult.Yes)
            {
                DeleteSelectedMaps();
            }
        }

        private void DeleteSelectedMaps()
        {
            // The list box isn't changed until FillMaps runs after the loop, so enumerating the
            // selection stays valid. The true argument deletes each map's whole folder tree.
            foreach (string map in lbMaps.SelectedItems)
            {
                Directory.Delete(bfModLevelsInstallDir + map, true);
            }
            mapsDeleted = true;
            FillMaps();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            DownloadServer server = (DownloadServer)cbLocation.SelectedItem;
            if (server != null)
            {
                // The shared id changes at once, so the caller sees the choice without rereading
                // the config.
                DownloadServer.SelectedId = server.Id;
                SaveAppSettings("DownloadLocation", server.Id.ToString());
            }
            if (!locationOnly)
            {
                SaveAppSettings("BackupBool", cbBackup.Checked.ToString(), "BackupOnly", cbBackupOnly.Checked.ToString(),
                    "BackupLocation", txtBackupLocation.Text, "DesktopIcon", cbDesktopIcon.Checked.ToString());
            }
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private static void SaveAppSettings(params string[] keysAndValues)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Arguments come in pairs: index i is a key and i + 1 its value. Every key must
            // already exist in appSettings, because Settings returns null for an unknown key.
            for (int i = 0; i < keysAndValues.Length; i += 2)
            {
                config.AppSettings.Settings[keysAndValues[i]].Value = keysAndValues[i + 1];
            }
            // Modified mode writes only the changed entries; RefreshSection makes the next
            // AppSettings read reload the section.
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection does nothing: its configuration system keeps the configuration it
            // read first. Dropping that copy makes the next AppSettings read load the saved file.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(system, null);
        }

        // A deletion of maps changes what the main window lists, so it starts over then too.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only Cancel is promoted; other results already make the caller start over.
            if (mapsDeleted && DialogResult == DialogResult.Cancel)
            {
                DialogResult = DialogResult.Retry;
            }
            base.OnFormClosing(e);
        }
    }
}
