/*
 * Checks how DownloadServer reads a locations XML served by StandIn's loopback server. It covers
 * the parsed server list and the active entry chosen by id, and the not-ready flag with its short
 * and long messages as frmMain shows them. It also covers a locations URL that answers 404, which
 * throws WebException and leaves the main window showing its E1 message.
 */
using System;
using System.Collections;
using System.Net;
using Xunit;

namespace MapInstaller.Tests
{
    public class DownloadServerTests
    {
        [Fact]
        public void ReadsTheLocationsAndPicksTheActiveOneById()
        {
            using (StandIn standIn = new StandIn())
            {
                // The second argument is the id to pick; StandIn writes the NA entry with id 2, so
                // the active server must come out as NA with its own settings and map list URLs.
                ArrayList servers = DownloadServer.GetArrayListDownloadServers(standIn.Web + "/locations.xml", 2);
                Assert.True(DownloadServer.Ready);
                Assert.Equal(2, servers.Count);
                DownloadServer active = DownloadServer.GetActiveDownloadServer(servers);
                Assert.Equal("NA one", active.Name);
                Assert.Equal("NA", active.Country);
                Assert.True(active.ServerReady);
                Assert.Equal(standIn.Web + "/na/settings.xml", active.Settings);
                Assert.Equal(standIn.Web + "/na/maplist.txt", active.Maplist);
            }
        }

        [Fact]
        public void NotReadyLocationsShowTheirLongMessageInTheWindow()
        {
            using (StandIn standIn = new StandIn(locationsReady: false))
            {
                ArrayList servers = DownloadServer.GetArrayListDownloadServers(standIn.Web + "/locations.xml", 1);
                Assert.False(DownloadServer.Ready);
                Assert.Equal("Updating", DownloadServer.Short_msg);
                frmMain form = standIn.Start();
                // The long_msg attribute holds a literal backslash and n, which the window is
                // expected to show as Environment.NewLine between the two sentences.
                Assert.Equal("Locations are updated." + Environment.NewLine + "Try later.", StandIn.Get<System.Windows.Forms.Label>(form, "label1").Text);
                Assert.Equal("Updating", StandIn.Get<System.Windows.Forms.ToolStripStatusLabel>(form, "toolStripStatusLabel2").Text);
            }
        }

        [Fact]
        public void UnreachableLocationsEndInE1()
        {
            using (StandIn standIn = new StandIn())
            {
                // The config is repointed at a file the server answers with 404, so Start later
                // meets the same failure the direct call throws.
                StandIn.SetAppSettings("GetDownloadLocations", standIn.Web + "/missing.xml");
                Assert.Throws<WebException>(() => DownloadServer.GetArrayListDownloadServers(standIn.Web + "/missing.xml", 1));
                frmMain form = standIn.Start();
                Assert.Equal("Failed loading download locations - E1", StandIn.Get<System.Windows.Forms.Label>(form, "label1").Text);
            }
        }
    }
}
