// Stand-in for Windows Script Host's WScript.Shell (COM), which does not exist off Windows.
// Placed beside ValneRia.exe, Interaction.CreateObject("WScript.Shell") finds it by its ProgId;
// CreateShortcut returns an IWshShortcut whose Save writes the shortcut file as plain text.
using IWshRuntimeLibrary;
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace WshShell {
    [ProgId("WScript.Shell")]
    public class WshShell {

        public IWshShortcut CreateShortcut(String path) {
            return new WshShortcut(path);
        }
    }

    public class WshShortcut : IWshShortcut {

        public WshShortcut(String fullName) {
            FullName = fullName;
        }

        public String FullName { get; }
        public String TargetPath { get; set; }
        public String WorkingDirectory { get; set; }

        public void Save() {
            Directory.CreateDirectory(Path.GetDirectoryName(FullName));
            File.WriteAllLines(FullName, new String[] { "TargetPath=" + TargetPath, "WorkingDirectory=" + WorkingDirectory });
        }
    }
}
