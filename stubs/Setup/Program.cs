// Stand-in for the installer's own setup program: it records that it ran, beside itself.
using System;
using System.IO;

class Program
{
    static void Main()
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setup-ran.txt"), DateTime.Now.ToString("s") + " Setup.exe ran" + Environment.NewLine);
    }
}
