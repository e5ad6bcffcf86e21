// Stand-in for the program's setup (downloaded by the update check, started by Program.Main
// just before the program exits). Nothing is installed on this machine: it reports where it was
// started from and appends that to rensazo-setup.log in the temp folder.
using System;
using System.IO;

class RensazoSetup
{
    static int Main(string[] args)
    {
        string self = typeof(RensazoSetup).Assembly.Location;
        string line = string.Format("{0:u} Rensazo setup stand-in started from {1} ({2} bytes); nothing installed",
            DateTime.Now, self, new FileInfo(self).Length);
        Console.WriteLine(line);
        File.AppendAllText(Path.Combine(Path.GetTempPath(), "rensazo-setup.log"), line + Environment.NewLine);
        return 0;
    }
}
