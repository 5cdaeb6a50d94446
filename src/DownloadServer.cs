/*
 * Loads the download-locations XML from a URL with a blocking download, stores the root's ready
 * flag and messages in static fields, and builds one DownloadServer per server element.
 * GetActiveDownloadServer then finds the entry whose Id equals SelectedId. That lookup depends on
 * SelectedId being set first, either by the loader or by the dialogs that write it.
 */
using System.Collections;
using System.Net;
using System.Xml;

namespace MapInstaller
{
    /// <summary>
    /// A download location of the download-locations document. The document's own state
    /// (Ready and its messages) and the chosen location (SelectedId) are shared by all.
    /// </summary>
    public class DownloadServer
    {
        public static bool Ready;
        public static string Short_msg;
        public static string Long_msg;
        public static int SelectedId;

        public int Id;
        public string Name;
        public string Country;
        public bool ServerReady;
        public string Settings;
        public string Maplist;

        public static ArrayList GetArrayListDownloadServers(string url, int selectedId)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(new WebClient().DownloadString(url));
            XmlElement root = document.DocumentElement;
            // bool.Parse accepts only true or false, in any letter case. A missing attribute comes
            // back from GetAttribute as an empty string, so it throws here, as does int.Parse for
            // id below.
            Ready = bool.Parse(root.GetAttribute("ready"));
            Short_msg = root.GetAttribute("short_msg");
            Long_msg = root.GetAttribute("long_msg");
            // These statics are overwritten on every call, so the document loaded last decides
            // them for all instances.
            SelectedId = selectedId;

            ArrayList servers = new ArrayList();
            // SelectNodes("server") matches only direct children of the root, in document order.
            foreach (XmlElement node in root.SelectNodes("server"))
            {
                DownloadServer server = new DownloadServer();
                server.Id = int.Parse(node.GetAttribute("id"));
                server.Name = node.GetAttribute("name");
                server.Country = node.GetAttribute("country");
                server.ServerReady = bool.Parse(node.GetAttribute("ready"));
                server.Settings = node.GetAttribute("settings");
                server.Maplist = node.GetAttribute("maplist");
                servers.Add(server);
            }
            return servers;
        }

        /// <summary>
        /// This is a linear search returning the first match, or null when no entry has that id, so
        /// callers must handle null.
        /// </summary>
        public static DownloadServer GetActiveDownloadServer(ArrayList servers)
        {
            foreach (DownloadServer server in servers)
            {
                if (server.Id == SelectedId)
                {
                    return server;
                }
            }
            return null;
        }

        /// <summary>
        /// Combo boxes show this text for each DownloadServer entry.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
