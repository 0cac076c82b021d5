// Stand-in for Windows Script Host's WshShell (IWshRuntimeLibrary), which Mono has no COM to reach.
// CreateShortcut gives a shortcut whose Save writes a small text file at its path holding the target,
// the arguments, the icon and the description.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut { FullName = pathLink };
        }
    }

    public class WshShortcut : IWshShortcut
    {
        public string FullName { get; set; }
        public string Arguments { get; set; }
        public string Description { get; set; }
        public string IconLocation { get; set; }
        public string TargetPath { get; set; }

        // The interface's reserved vtable slots, for the members the setup doesn't call.
        void IWshShortcut._VtblGap1_2() { }
        void IWshShortcut._VtblGap2_1() { }
        void IWshShortcut._VtblGap3_5() { }

        public void Save()
        {
            File.WriteAllLines(FullName, new[] { "[Shortcut]", "TargetPath=" + TargetPath, "Arguments=" + Arguments, "IconLocation=" + IconLocation, "Description=" + Description });
        }
    }
}
