// Stand-in for the mod's patch installer. stubs/build-server appends a last line
// "<mod name> <from> <to>" to each copy; run, it finds the game in the registry as the
// installer does and brings the mod's mod.desc from <from> to <to>.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Microsoft.Win32;

class Program
{
    static int Main()
    {
        string[] patch = File.ReadAllLines(typeof(Program).Assembly.Location).Last().Trim().Split(' ');
        RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Electronic Arts\\EA Games\\Battlefield 2");
        string desc = Path.Combine(key.GetValue("InstallDir").ToString(), "Mods", patch[0], "mod.desc");
        XmlDocument doc = new XmlDocument();
        doc.Load(desc);
        XmlNode version = doc.GetElementsByTagName("version")[0];
        if (version.InnerText.Trim() != patch[1])
        {
            Console.Error.WriteLine("This patch is for version " + patch[1] + ", found " + version.InnerText.Trim());
            return 1;
        }
        version.InnerText = patch[2];
        doc.Save(desc);
        return 0;
    }
}
