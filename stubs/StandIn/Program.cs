// Stand-in for the product's other programs that the launcher starts (the licence, setup,
// profile download, licence page, RIP and unpacked programs), which can't be had. Placed under
// each of their names, it appends one line to StandIn.record in the temp folder: the name it was
// started under, its working folder and its command line, separated by tabs. It ends with 0.
using System;
using System.IO;
using System.Reflection;

class Program
{
    static int Main()
    {
        // The launcher may start it by a path with backslashes, so both separators end a folder.
        string location = Assembly.GetEntryAssembly().Location;
        string name = location.Substring(location.LastIndexOfAny(new char[] { '/', '\\' }) + 1);
        File.AppendAllText(Path.Combine(Path.GetTempPath(), "StandIn.record"),
            name + "\t" + Environment.CurrentDirectory + "\t" + Environment.CommandLine + Environment.NewLine);
        return 0;
    }
}
