/*
 * Starts the launcher's Main through RunMain on prepared folders, then checks which form it opens
 * and what it reads from lastlogin. It also checks the log file MainForm opens. The inline data
 * show how lastlogin is read: name, uuid and RAM in gigabytes, one per line. A number in the
 * second line is taken as RAM, leaving the uuid null. A missing RAM gives half the slider's
 * maximum.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;
using static ValneRia.Tests.Launcher;

namespace ValneRia.Tests {

    [Collection("launcher")]
    public class StartTests {

        [Theory]
        [InlineData("Steve\nuuid-1\n3\n", "Steve", "uuid-1", 3)]
        [InlineData("Steve\nuuid-1\n", "Steve", "uuid-1", 0)]
        [InlineData("Steve\n5\n", "Steve", null, 5)]
        [InlineData("", "", null, 0)]
        public void Main_WithLastlogin_OpensTheLauncherWithTheSavedLogin(String lastlogin, String name, String uuid, int ram) {
            String folder = Folder();
            File.WriteAllText(Path.Combine(folder, "lastlogin"), lastlogin);
            // A leftover ValneRia.exe.old must be gone once Main has run.
            File.WriteAllText(Path.Combine(folder, "ValneRia.exe.old"), "old");

            MainForm form = Assert.IsType<MainForm>(RunMain(folder));

            Assert.False(File.Exists(Path.Combine(folder, "ValneRia.exe.old")));
            Assert.Equal(name, Get<TextBox>(form, "UsernameTextBox").Text);
            Assert.Equal(uuid, Get<String>(form, "uuid"));
            int maximum = Get<MainForm.CustomTrackBar>(form, "trackBarRam").Maximum;
            Assert.Equal(ram == 0 ? maximum / 2 : ram, form.RAM);
        }

        [Fact]
        public void Main_WithoutLastlogin_OpensTheInstaller() {
            Assert.IsType<InstallerForm>(RunMain(Folder()));
        }

        [Fact]
        public void Log_IsNamedAfterTheDate_HoldsWhatLogLinePrints_AndIsGivenUpInAFolderThatTakesNoFile() {
            Environment.CurrentDirectory = Folder();
            using (FileStream first = (FileStream)Call(typeof(MainForm), "GetLogFile"))
            using (FileStream second = (FileStream)Call(typeof(MainForm), "GetLogFile")) {
                Assert.Matches(@"/Launcher logs/Launcher log \d\d\.\d\d\.\d{4} \d\d-\d\d-\d\d(-\d)?\.txt$", first.Name);
                // in the same second the name is taken by an open log, so the next one is numbered
                Assert.Matches(@"/Launcher logs/Launcher log \d\d\.\d\d\.\d{4} \d\d-\d\d-\d\d(-\d)?\.txt$", second.Name);
                Assert.NotEqual(first.Name, second.Name);
            }

            MainForm.Log("Checking a: ");
            MainForm.LogLine("Ok");
            // Flush pushes buffered text to disk. The reader shares ReadWrite because the log
            // stays open for writing.
            FileStream log = Get<FileStream>(typeof(MainForm), "LogFile");
            log.Flush();
            using (StreamReader reader = new StreamReader(new FileStream(log.Name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.EndsWith("Checking a: Ok\r\n", reader.ReadToEnd());

            // a log folder in which no file can be made: the tries end
            Environment.CurrentDirectory = Folder();
            // Files cannot be made under /proc, so GetLogFile must give up with an exception
            // within ten seconds instead of trying forever.
            Process.Start("ln", "-s /proc \"Launcher logs\"").WaitForExit();
            Assert.ThrowsAny<Exception>(() => Task.Run(() => Call(typeof(MainForm), "GetLogFile")).Wait(10000));
        }
    }
}
