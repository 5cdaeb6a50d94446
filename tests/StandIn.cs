/*
 * Sets up a temporary folder tree for each test, with the settings that send the installer to it,
 * and removes the tree on Dispose. One static HTTP listener on a loopback port, started once,
 * serves every test's www folder by its folder name. The exe config and the registry key are
 * shared by all tests, so the assembly turns off parallel test runs. Reflection helpers reach
 * private fields and methods of the forms, Answer answers modal dialogs from a timer, and
 * ClickAndWait joins the worker thread that a handler starts.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MapInstaller.Tests
{
    /// <summary>
    /// What the installer reads, laid out in a test folder: a download server on a loopback port
    /// (two locations, settings, map list, map zips, a full mod and two patches), the game's folder
    /// in Mono's registry, a desktop and a backup folder; the test config's appSettings point at them.
    /// </summary>
    public class StandIn : IDisposable
    {
        public const string ModName = "21cw";
        public static readonly string[] Maps = { "harbour_v2", "desert_storm_v1", "night_raid_v3" };
        /// <summary>
        /// Each instance gets a uniquely named folder under the temp path; that name is also the
        /// first URL segment, which Serve maps back to this folder.
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "mapinstaller-tests-" + Guid.NewGuid().ToString("N"));
        public string Game { get { return Path.Combine(Root, "game"); } }
        public string ModDir { get { return Path.Combine(Game, "Mods", ModName); } }
        public string Levels { get { return Path.Combine(ModDir, "levels"); } }
        public string Backup { get { return Path.Combine(Root, "backup"); } }
        public string Desktop { get { return Path.Combine(Root, "Desktop"); } }
        public string Web { get { return prefix + Path.GetFileName(Root); } }

        private static readonly string prefix;

        /// <summary>
        /// Runs once per test run: it sends Mono's registry to a fixed temp folder, so the game key
        /// each test writes lands there, and it starts the single HTTP server.
        /// </summary>
        static StandIn()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "mapinstaller-tests-registry"));
            // Binding port 0 lets the OS choose a free port; the socket is stopped at once, and
            // HttpListener takes that port number for its prefix.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            prefix = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // The thread is a background thread so that the endless Serve loop does not keep the
            // test process alive.
            Thread server = new Thread(() => Serve(listener));
            server.IsBackground = true;
            server.Start();
        }

        // Serves the files under the temp folder: /<test folder>/... is <test folder>/www/...
        private static void Serve(HttpListener listener)
        {
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                // The first segment is the test folder and the rest, split only once, is a path
                // below its www folder; /mapinstaller-tests-abc/eu/settings.xml becomes
                // temp/mapinstaller-tests-abc/www/eu/settings.xml.
                string[] parts = context.Request.Url.AbsolutePath.TrimStart('/').Split(new[] { '/' }, 2);
                string path = Path.Combine(Path.GetTempPath(), parts[0], "www", parts.Length > 1 ? parts[1] : "");
                if (File.Exists(path))
                {
                    byte[] data = File.ReadAllBytes(path);
                    context.Response.ContentLength64 = data.Length;
                    context.Response.OutputStream.Write(data, 0, data.Length);
                }
                else
                {
                    // A missing file answers 404, which the download server test expects to
                    // surface as a WebException.
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        /// <summary>
        /// locationsReady sets the ready attribute of the whole locations list, and euReady sets
        /// the one on the EU server, id 1, which the config selects.
        /// </summary>
        public StandIn(bool locationsReady = true, bool euReady = true)
        {
            Directory.CreateDirectory(Path.Combine(Game, "Mods"));
            Directory.CreateDirectory(Backup);
            Directory.CreateDirectory(Desktop);
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Desktop);
            RegistryKey key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Electronic Arts\\EA Games\\Battlefield 2");
            key.SetValue("InstallDir", Game);
            // The key is flushed to the registry folder because PatchInstaller reads InstallDir
            // from a separate process.
            key.Flush(); // for the patch installer, another process
            string www = Path.Combine(Root, "www");
            Write(Path.Combine(www, "locations.xml"), "<downloadlocations ready=\"" + locationsReady.ToString().ToLower() + "\" short_msg=\"Updating\" long_msg=\"Locations are updated.\\nTry later.\">"
                + "<server id=\"1\" name=\"EU one\" country=\"EU\" ready=\"" + euReady.ToString().ToLower() + "\" settings=\"" + Web + "/eu/settings.xml\" maplist=\"" + Web + "/eu/maplist.txt\"/>"
                + "<server id=\"2\" name=\"NA one\" country=\"NA\" ready=\"true\" settings=\"" + Web + "/na/settings.xml\" maplist=\"" + Web + "/na/maplist.txt\"/></downloadlocations>");
            foreach (string server in new[] { "eu", "na" })
            {
                string folder = Web + "/" + server;
                // Both folders serve the same settings except for URLs and news: mod 1.2, full mod
                // 1.0, and a depository of two patches listed newest first.
                Write(Path.Combine(www, server, "settings.xml"), "<settings>"
                    + Key("ModName", ModName) + Key("MapFolder", folder + "/maps") + Key("News", "News of " + server)
                    + Key("ModVersion", "1.2") + Key("ModUpdateAllowed", "true") + Key("ModFullVersion", "1.0") + Key("ModFull", folder + "/full.zip")
                    + Key("ShortcutName", "21CW") + Key("ShortcutExe", "BF2.exe") + Key("ShortcutParams", "+modPath mods/21cw") + Key("ShortcutIcon", "21cw.ico")
                    + "<depository><modupdate from=\"1.1\" to=\"1.2\" url=\"" + folder + "/patch_1.1_1.2.exe\"/><modupdate from=\"1.0\" to=\"1.1\" url=\"" + folder + "/patch_1.0_1.1.exe\"/></depository></settings>");
                Write(Path.Combine(www, server, "maplist.txt"), string.Join(",", Maps));
                Write(Path.Combine(www, server, "maps", "harbour.txt"), "Harbour changes");
                foreach (string map in Maps)
                {
                    // Each map zip holds one entry, map/info.desc, whose text is the map's name.
                    Zip(Path.Combine(www, server, "maps", map + ".zip"), map + "/info.desc", map);
                }
                Zip(Path.Combine(www, server, "full.zip"), ModName + "/mod.desc", "<mod><version>1.0</version></mod>");
                // PatchInstaller.exe must sit beside the test assembly; each patch is its bytes
                // followed by a last line that names the mod and the version step, which that
                // program reads from its own file.
                byte[] patch = File.ReadAllBytes(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PatchInstaller.exe"));
                File.WriteAllBytes(Path.Combine(www, server, "patch_1.0_1.1.exe"), Append(patch, "\n21cw 1.0 1.1\n"));
                File.WriteAllBytes(Path.Combine(www, server, "patch_1.1_1.2.exe"), Append(patch, "\n21cw 1.1 1.2\n"));
            }
            Write(Path.Combine(www, "version.txt"), "2.9.5," + Web + "/update.zip");
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "temp"));
            // The arguments are key and value pairs; DownloadLocation 1 selects the EU server, and
            // backups stay off until a test turns them on.
            SetAppSettings("GetDownloadLocations", Web + "/locations.xml", "DownloadLocation", "1", "BackupBool", "false", "BackupOnly", "false",
                "BackupLocation", Backup, "DesktopIcon", "true", "UpdateVersionList", Web + "/version.txt");
        }

        /// <summary>Installs the mod at a version, with the given maps in its levels folder.</summary>
        public void InstallMod(string version, params string[] maps)
        {
            // This overwrites mod.desc, so a second call changes the installed version; map
            // folders are only ever added.
            Write(Path.Combine(ModDir, "mod.desc"), "<mod><version>" + version + "</version></mod>");
            foreach (string map in maps)
            {
                Directory.CreateDirectory(Path.Combine(Levels, map));
            }
        }

        /// <summary>Writes settings into the exe's config as the settings dialog saves them.</summary>
        public static void SetAppSettings(params string[] keysAndValues)
        {
            // Invokes frmManage's private static SaveAppSettings with the whole array as its
            // single argument, so the keys pass through the program's own saving code.
            typeof(frmManage).GetMethod("SaveAppSettings", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { keysAndValues });
        }

        /// <summary>The main window as the program starts it, past its update check.</summary>
        public frmMain Start()
        {
            frmMain form = new frmMain();
            Call(form, "InitApplication", true);
            return form;
        }

        public static T Get<T>(object target, string name)
        {
            // Looks up an instance field, public or not, by name on the runtime type; a misspelt
            // name makes GetField return null, and the call then throws NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
        }

        public static object Call(object target, string name, params object[] args)
        {
            // GetMethod matches by name only, so an overloaded name throws
            // AmbiguousMatchException; args must fit the parameters, such as null and
            // EventArgs.Empty for event handlers.
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        /// <summary>Answers the next dialog of type T as the user would, from inside its modal loop.</summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            // A WinForms timer ticks on the UI thread's message loop, which a modal dialog keeps
            // pumping, so the tick can find the open dialog and answer it.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T)
                    {
                        // The timer is stopped before answering, so one Answer handles one dialog;
                        // if no dialog of type T ever opens, the timer keeps ticking.
                        timer.Stop();
                        answer((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Clicks a button of the form and waits for the download thread it starts.</summary>
        public static void ClickAndWait(frmMain form, string handler)
        {
            Call(form, handler, null, EventArgs.Empty);
            // myThread must hold the thread that this handler started; Join blocks until its job
            // ends.
            Get<System.Threading.Thread>(form, "myThread").Join();
        }

        private static string Key(string key, string value)
        {
            // Builds one add element; the values are inserted unescaped, so they must contain no
            // quote or ampersand.
            return "<add key=\"" + key + "\" value=\"" + value + "\"/>";
        }

        private static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        private static void Zip(string path, string entry, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The writer is disposed first, which closes the entry, and then the archive is
            // disposed, which writes the zip to disk.
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open()))
            {
                writer.Write(text);
            }
        }

        private static byte[] Append(byte[] data, string text)
        {
            // The text's ASCII bytes follow the executable's bytes; for example, 4096 bytes of
            // data plus the 14-byte patch line give 4110.
            byte[] tail = System.Text.Encoding.ASCII.GetBytes(text);
            byte[] result = new byte[data.Length + tail.Length];
            data.CopyTo(result, 0);
            tail.CopyTo(result, data.Length);
            return result;
        }

        public void Dispose()
        {
            // This deletes the whole folder tree; the registry key and config settings written for
            // the test are left in place.
            Directory.Delete(Root, true);
        }
    }
}
