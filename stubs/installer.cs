// STAND-IN for the program's installer, which the update server offers: it installs nothing and
// only records that it ran, with its arguments and time, in galveren-installer.log in the
// temporary folder. Built by stubs/prepare.sh.
using System;
using System.IO;

class Installer
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(Path.GetTempPath(), "galveren-installer.log"),
            string.Format("installer ran at {0:u} {1}\n", DateTime.UtcNow, string.Join(" ", args)));
    }
}
