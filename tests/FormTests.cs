/*
 * Builds the forms directly or through StandIn.Start and checks what they show. This covers the
 * main window's image list and resources, the About changelog tree, and the quick location change
 * dialog answered with OK or Cancel when the configured server is not ready. It also covers
 * settings saved by frmManage and read back by the main window, and the deletion of several
 * selected maps. Private controls and handlers are reached by reflection through StandIn.Get and
 * StandIn.Call, so renaming a field or handler in the forms breaks these tests at run time and not
 * at compile time.
 */
using System.Collections;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MapInstaller.Tests
{
    public class FormTests
    {
        [Fact]
        public void MainWindowBuildsWithItsImageListAndResources()
        {
            frmMain form = new frmMain();
            ImageList images = StandIn.Get<ImageList>(form, "imageList1");
            Assert.Equal(4, images.Images.Count);
            Assert.Equal(new Size(16, 16), images.ImageSize);
            Assert.Same(images, StandIn.Get<ImageCombo>(form, "cbMapList").ImageList);
            Assert.NotNull(StandIn.Get<Button>(form, "button3").Image);
            // The icon is looked up by its resource name in the Mapinstaller.Properties.Resources
            // manifest of the frmMain assembly, so renaming the resource or that namespace makes
            // this assertion fail.
            Assert.IsType<Icon>(new System.Resources.ResourceManager("Mapinstaller.Properties.Resources", typeof(frmMain).Assembly).GetObject("_21cwicon"));
            Assert.NotNull(Mapinstaller.frmMain.imageList1_ImageStream);
            Assert.NotNull(StandIn.Get<PictureBox>(new frmAbout(), "pictureBox1").Image);
        }

        [Fact]
        public void AboutExpandsTheChangelogAndReachesTheLink()
        {
            frmAbout about = new frmAbout();
            StandIn.Call(about, "frmAbout_Load", null, System.EventArgs.Empty);
            TreeView tree = StandIn.Get<TreeView>(about, "treeView1");
            Assert.True(tree.Nodes[0].IsExpanded);
            Assert.False(tree.Nodes[0].Nodes[0].IsExpanded);
            Assert.Contains(StandIn.Get<LinkLabel>(about, "linkLabel1"), about.Controls.Cast<Control>());
        }

        [Fact]
        public void DisabledServerOpensTheQuickChangeWhereOkSwitchesAndCancelLeavesNoServer()
        {
            using (StandIn standIn = new StandIn(euReady: false))
            {
                standIn.InstallMod("1.2");
                // The config selects id 1, which StandIn marks not ready when euReady is false.
                // Answer arms its timer before Start because the dialog opens modally inside
                // Start; clicking OK there is shown by the asserts to switch to the NA server.
                StandIn.Answer<frmQuickLocationChange>(quick => StandIn.Call(quick, "btnOK_Click", null, System.EventArgs.Empty));
                frmMain form = standIn.Start();
                Assert.Equal("You are downloading from the NA server: NA one", StandIn.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel7").ToolTipText);
                Assert.Equal("News of na", StandIn.Get<Label>(form, "label2").Text);

                // Cancelling the same dialog instead leaves no server, and the tabs of the main
                // window stay disabled.
                StandIn.Answer<frmQuickLocationChange>(quick => quick.DialogResult = DialogResult.Cancel);
                form = standIn.Start();
                Assert.Equal("No Download server is available", StandIn.Get<Label>(form, "label1").Text);
                Assert.False(StandIn.Get<TabControl>(form, "tabControl2").Enabled);
            }
        }

        [Fact]
        public void SettingsSavedAreReadBackAsTheMainWindowReadsThem()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2");
                frmMain form = standIn.Start();
                // frmManage is given the same configuration, server list and selected id that the
                // main window holds; index 1 of cbLocation is expected to be the NA server, as the
                // asserts after InitApplication show.
                frmManage manage = new frmManage(form.configuration, StandIn.Get<ArrayList>(form, "downloadServers"), DownloadServer.SelectedId);
                StandIn.Get<ComboBox>(manage, "cbLocation").SelectedIndex = 1;
                StandIn.Get<CheckBox>(manage, "cbBackup").Checked = true;
                StandIn.Get<TextBox>(manage, "txtBackupLocation").Text = standIn.Root;
                StandIn.Call(manage, "btnSave_Click", null, System.EventArgs.Empty);
                Assert.Equal(DialogResult.OK, manage.DialogResult);

                // Calling InitApplication again on the same window proves that the saved backup
                // flag, backup path and location are read back from the config.
                StandIn.Call(form, "InitApplication", false);
                Assert.Equal("Backup is enabled", StandIn.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel6").ToolTipText);
                Assert.Equal(standIn.Root, StandIn.Get<string>(form, "backupPath"));
                Assert.Equal("You are downloading from the NA server: NA one", StandIn.Get<ToolStripStatusLabel>(form, "toolStripStatusLabel7").ToolTipText);
                Assert.Equal("News of na", StandIn.Get<Label>(form, "label2").Text);
            }
        }

        [Fact]
        public void DeletingTwoSelectedMapsRemovesBothFolders()
        {
            using (StandIn standIn = new StandIn())
            {
                standIn.InstallMod("1.2", StandIn.Maps);
                frmMain form = standIn.Start();
                frmManage manage = new frmManage(form.configuration, StandIn.Get<ArrayList>(form, "downloadServers"), DownloadServer.SelectedId);
                ListBox maps = StandIn.Get<ListBox>(manage, "lbMaps");
                // All three StandIn.Maps are installed, so the list holds three; two are selected
                // and one must remain after DeleteSelectedMaps.
                Assert.Equal(3, maps.Items.Count);
                maps.SelectedItems.Add("harbour_v2");
                maps.SelectedItems.Add("night_raid_v3");
                StandIn.Call(manage, "DeleteSelectedMaps");
                Assert.False(Directory.Exists(Path.Combine(standIn.Levels, "harbour_v2")));
                Assert.False(Directory.Exists(Path.Combine(standIn.Levels, "night_raid_v3")));
                Assert.True(Directory.Exists(Path.Combine(standIn.Levels, "desert_storm_v1")));
                Assert.Single(maps.Items);
            }
        }
    }
}
