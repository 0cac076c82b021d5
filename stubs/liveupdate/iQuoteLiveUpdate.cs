// Stand-in for the product's LiveUpdate program, shipped in the stand-in package
// Setup_iQuoteLiveUpdate.iqz: it notes each start and its arguments in iQuoteLiveUpdate.log beside
// itself, and ends.
using System;
using System.IO;

static class LiveUpdate
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "iQuoteLiveUpdate.log"), $"{DateTime.Now:s} started {string.Join(" ", args)}{Environment.NewLine}");
    }
}
