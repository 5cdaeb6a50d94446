/*
 * Drives frmMain's jobs against the files StandIn serves. These include filling the map list,
 * showing a changelog, installing one map or all missing ones, backing up, cancelling, refreshing,
 * installing the full mod, applying patches, the update check and tab resizing. Item and Select
 * find combo entries by their text, and ClickAndWait joins the worker thread that a button starts,
 * so the checks see the finished job. As asserted, image index 0 marks an installed map, 1 a
 * missing one and 3 the leading placeholder entry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MapInstaller.Tests
{
    /// <summary>
    /// One test a job, through frmMain as the program joins it, on the stand-ins of StandIn.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Scans cbMapList for an item whose Text matches; it returns null when none does, and
        /// Select then passes that null on as the selection.
        /// </summary>
        private static ImageComboItem Item(frmMain form, string text)
        {
            foreach (ImageComboItem item in StandIn.Get<ImageCombo>(form, "cbMapList").Items)
            {
                if (item.Text == text)
                {
                    return item;
                }
            }
            return null;
        }

        private static void Select(frmMain form, string map)
        {
            // The tests make no other call after this, so the window's changelog and news switch
            // is driven by the selection alone.
            StandIn.Get<ImageCombo>(form, "cbMapList").SelectedItem = Item(form, map);
        }

        [Fact]
        public void StartFillsTheMapListWithInstalledAndMissingMapsAndTheNews()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2", "harbour_v2");
                frmMain form = standIn.Start();
                ImageCombo list = StandIn.Get<ImageCombo>(form, "cbMapList");
                // The three served maps plus the leading placeholder give four items; only
                // harbour_v2 has a folder in levels, so only it gets index 0.
                Assert.Equal(4, list.Items.Count);
                Assert.Equal("Select a map", list.Items[0].ToString());
                Assert.Equal(3, ((ImageComboItem)list.Items[0]).ImageIndex);
                Assert.Equal(0, Item(form, "harbour_v2").ImageIndex);
                Assert.Equal(1, Item(form, "desert_storm_v1").ImageIndex);
                Assert.Equal(1, Item(form, "night_raid_v3").ImageIndex);
                // V2.9.5 matches the first field of the version.txt that StandIn serves.
                Assert.Equal("V2.9.5", StandIn.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
                // The config's DownloadLocation is 1, the EU entry, so the EU server name and its
                // news are shown.
                Assert.Equal("You are downloading from the EU server: EU one", StandIn.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel7").ToolTipText);
                Assert.Equal("News of eu", StandIn.Get<Label>(form, "label2").Text);
            }
        }

        [Fact]
        public void ChoosingAMapShowsItsChangelogOrElseTheNews()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                frmMain form = standIn.Start();
                // The served maps folder holds harbour.txt and no text for night_raid_v3, so
                // selecting the second map falls back to News.
                Select(form, "harbour_v2");
                Assert.Equal("Changelog", StandIn.Get<GroupBox>(form, "groupBox2").Text);
                Assert.Contains("Harbour changes", StandIn.Get<RichTextBox>(form, "richTextBox1").Text);
                Select(form, "night_raid_v3");
                Assert.Equal("News", StandIn.Get<GroupBox>(form, "groupBox2").Text);
            }
        }

        [Fact]
        public void InstallSelectedMapUnzipsItIntoTheLevelsFolder()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                frmMain form = standIn.Start();
                Select(form, "desert_storm_v1");
                StandIn.ClickAndWait(form, "btnInstall_Click");
                Assert.True(File.Exists(Path.Combine(standIn.Levels, "desert_storm_v1", "info.desc")));
                Assert.Equal(0, Item(form, "desert_storm_v1").ImageIndex);
                // Only the selected map is unpacked; night_raid_v3 stays absent even though it is
                // also missing.
                Assert.False(Directory.Exists(Path.Combine(standIn.Levels, "night_raid_v3")));
                // With no content length the download counts against 100 MB; past that the bar stays full.
                StandIn.Set(form, "length", 100000000L);
                // Traced, 150,000,000 against 100,000,000 would be 150 percent, so the 100
                // asserted below is the bar's cap and not the ratio.
                StandIn.Set(form, "pos", 150000000L);
                StandIn.Set(form, "timerEnabled", true);
                // The handler is called directly with fields set by reflection, so no real
                // download or timer interval is involved.
                StandIn.Call(form, "timer3_Tick", null, EventArgs.Empty);
                Assert.Equal(100, StandIn.Get<ProgressBar>(form, "prbInstall").Value);
            }
        }

        [Fact]
        public void BackupCopiesTheDownloadAndBackupOnlyDoesNotInstall()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                // BackupBool is written to the config before Start so the window reads it at
                // start-up; with it on, the map is both copied to Backup as a zip and installed.
                StandIn.SetAppSettings("BackupBool", "true");
                frmMain form = standIn.Start();
                Select(form, "desert_storm_v1");
                StandIn.ClickAndWait(form, "btnInstall_Click");
                Assert.True(File.Exists(Path.Combine(standIn.Backup, "desert_storm_v1.zip")));
                Assert.True(Directory.Exists(Path.Combine(standIn.Levels, "desert_storm_v1")));

                // BackupOnly changes after start, so CheckBackup re-reads it before the next
                // install, which then only writes the zip and reports a finished backup.
                StandIn.SetAppSettings("BackupOnly", "true");
                form.CheckBackup();
                Assert.Equal("Backup only is enabled", StandIn.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel6").ToolTipText);
                Select(form, "night_raid_v3");
                StandIn.ClickAndWait(form, "btnInstall_Click");
                Assert.True(File.Exists(Path.Combine(standIn.Backup, "night_raid_v3.zip")));
                Assert.False(Directory.Exists(Path.Combine(standIn.Levels, "night_raid_v3")));
                Assert.Equal("Map backup finished.", StandIn.Get<Label>(form, "lblProgress").Text);
            }
        }

        [Fact]
        public void InstallAllMissingMapsInstallsEachOne()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2", "harbour_v2");
                frmMain form = standIn.Start();
                // The thread that the button starts, once the user has said yes to two maps.
                StandIn.Call(form, "DownloadAndInstallAllFiles");
                // desert_storm_v1 and night_raid_v3 were missing; after the job every map in
                // StandIn.Maps must show index 0.
                Assert.Equal("All maps installed", StandIn.Get<GroupBox>(form, "gbInstall").Text);
                foreach (string map in StandIn.Maps)
                {
                    Assert.Equal(0, Item(form, map).ImageIndex);
                }
                Assert.True(File.Exists(Path.Combine(standIn.Levels, "night_raid_v3", "info.desc")));
            }
        }

        [Fact]
        public void CancelledDownloadInstallsNothing()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                StandIn.SetAppSettings("BackupBool", "true");
                frmMain form = standIn.Start();
                Select(form, "desert_storm_v1");
                // Cancel is pressed before the install starts; the asserts show that this pending
                // cancel still stops the job before any unpacking or backup copy.
                StandIn.Call(form, "btnCancelSingle_Click", null, EventArgs.Empty);
                StandIn.ClickAndWait(form, "btnInstall_Click");
                Assert.Equal("Cancelled by user", StandIn.Get<Label>(form, "lblProgress").Text);
                Assert.False(Directory.Exists(Path.Combine(standIn.Levels, "desert_storm_v1")));
                Assert.False(File.Exists(Path.Combine(standIn.Backup, "desert_storm_v1.zip")));
            }
        }

        [Fact]
        public void RefreshListsMapsInstalledMeanwhileAndWaitsBeforeTheNextOne()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                frmMain form = standIn.Start();
                // The folder is created on disk after Start, so only the refresh can mark the map
                // as installed.
                standIn.InstallMod("1.2", "night_raid_v3");
                StandIn.Call(form, "button3_Click", null, EventArgs.Empty);
                Assert.Equal(0, Item(form, "night_raid_v3").ImageIndex);
                // After a refresh the button is disabled and timer2 runs with a 5000 ms interval.
                Assert.False(StandIn.Get<Button>(form, "button3").Enabled);
                Assert.Equal(5000, StandIn.Get<Timer>(form, "timer2").Interval);
                Assert.True(StandIn.Get<Timer>(form, "timer2").Enabled);
            }
        }

        [Fact]
        public void FullModInstallUnpacksTheModMakesTheShortcutAndBacksUp()
        {
            using (StandIn standIn = new StandIn())
            {
                // There is no InstallMod call, so mod.desc is absent and the window reports the
                // mod as not installed.
                StandIn.SetAppSettings("BackupBool", "true");
                frmMain form = standIn.Start();
                Assert.Equal("Mod is not installed.", StandIn.Get<Label>(form, "label5").Text);
                // What btnInstallFullMod_Click sets before the user says yes to the size.
                StandIn.Set(form, "modFullUrl", new Uri(standIn.Web + "/eu/full.zip"));
                // The file goes under Application.StartupPath in the temp folder that the StandIn
                // constructor creates.
                StandIn.Set(form, "modFullPath", Application.StartupPath + @"\temp\FULL.zip");
                // The first DownloadAndInstallFullMod stops on this cancel with nothing backed up;
                // the second call finishes, so the cancel does not carry over to the next run.
                StandIn.Call(form, "btnCancelFullMod_Click", null, EventArgs.Empty);
                StandIn.Call(form, "DownloadAndInstallFullMod");
                Assert.Equal("Cancelled by user", StandIn.Get<Label>(form, "lblProgressMod").Text);
                Assert.False(File.Exists(Path.Combine(standIn.Backup, "21CW_Full_V1.0.zip")));
                StandIn.Call(form, "DownloadAndInstallFullMod");
                // label6 shows the 1.0 written in the mod.desc inside full.zip.
                Assert.Equal("1.0", StandIn.Get<Label>(form, "label6").Text);
                // The desktop folder is found through XDG_DESKTOP_DIR, which StandIn points at its
                // own Desktop folder.
                Assert.True(File.Exists(Path.Combine(standIn.Desktop, "21CW.lnk")));
                Assert.Contains("TargetPath=" + standIn.Game, File.ReadAllText(Path.Combine(standIn.Desktop, "21CW.lnk")));
                Assert.True(File.Exists(Path.Combine(standIn.Backup, "21CW_Full_V1.0.zip")));
                // This is the same cap as for maps: 150,000,000 of 100,000,000 leaves
                // prbModInstall at 100.
                StandIn.Set(form, "modlength", 100000000L);
                StandIn.Set(form, "posmod", 150000000L);
                StandIn.Set(form, "timerModEnabled", true);
                StandIn.Call(form, "timer5_Tick", null, EventArgs.Empty);
                Assert.Equal(100, StandIn.Get<ProgressBar>(form, "prbModInstall").Value);
            }
        }

        [Fact]
        public void PatchUpdateRunsThePatchAndOffersTheNextOne()
        {
            using (StandIn standIn = new StandIn())
            {
                // With 1.0 installed and ModVersion 1.2 served, there is no 1.0-to-1.2 patch, so
                // the button offers the step to 1.1 first.
                standIn.InstallMod("1.0");
                frmMain form = standIn.Start();
                Button update = StandIn.Get<Button>(form, "btnInstallUpdateMod");
                Assert.True(update.Enabled);
                Assert.Equal("Update first to " + Environment.NewLine + "1.1", update.Text);
                // What btnInstallUpdateMod_Click sets before the user says yes to the size.
                Patch patch = Patch.GetCorrectPatch(form.availablePatches, new Version("1.0"), new Version("1.2"));
                StandIn.Set(form, "modUpdateUrl", patch.url);
                StandIn.Set(form, "modUpdatePath", Application.StartupPath + "\\temp\\PATCH.exe");
                // Running the downloaded executable raises the installed version to 1.1, after
                // which the button offers the direct 1.1-to-1.2 patch.
                StandIn.Call(form, "DownloadAndInstallPatchModExecutable");
                Assert.Equal("1.1", StandIn.Get<Label>(form, "label6").Text);
                Assert.Equal("Update version to " + Environment.NewLine + "1.2", update.Text);
            }
        }

        [Fact]
        public void NoUpdateWhenTheVersionListHoldsTheSameVersion()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                frmMain form = standIn.Start();
                // Deleting update.zip first lets its absence after CheckForUpdate show that
                // nothing was downloaded, because version.txt lists 2.9.5, the version the window
                // already shows.
                File.Delete(Path.Combine(Application.StartupPath, "update.zip"));
                StandIn.Call(form, "CheckForUpdate");
                Assert.False(File.Exists(Path.Combine(Application.StartupPath, "update.zip")));
                Assert.True(StandIn.Get<TabControl>(form, "tabControl2").Enabled);
            }
        }

        [Fact]
        public void SwitchingTabsResizesTheWindow()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                frmMain form = standIn.Start();
                TabControl tabs = StandIn.Get<TabControl>(form, "tabControl2");
                Assert.NotEqual(IntPtr.Zero, tabs.Handle); // Mono raises SelectedIndexChanged once the handle exists
                // Switching to index 1 and back checks that the resize runs both ways: 207 for the
                // second tab and 265 for the first.
                tabs.SelectedIndex = 1;
                Assert.Equal(207, tabs.Height);
                tabs.SelectedIndex = 0;
                Assert.Equal(265, tabs.Height);
            }
        }
    }
}
