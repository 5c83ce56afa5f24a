using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValneRia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValneRia.Tests {

    /// <summary>The stand-ins of the site and of the game server on the loopback addresses of App.config.</summary>
    public class StandIns : IDisposable {

        public readonly String Site = Launcher.Folder();
        public readonly ConcurrentQueue<String> Requests = new ConcurrentQueue<String>();
        private readonly Process site, server;

        public StandIns() {
            Launcher.CopyFolder(Path.Combine(Launcher.Bin, "stubs", "site"), Site);
            site = Launcher.Mono(Launcher.Bin, $"stubs/Site.exe 18091 {Site}");
            site.OutputDataReceived += (s, e) => Requests.Enqueue(e.Data);
            server = Launcher.Mono(Launcher.Bin, "stubs/GameServer.exe 25891 7 50");
            server.OutputDataReceived += (s, e) => Requests.Enqueue(e.Data);
            // each says once that it serves
            SpinWait.SpinUntil(() => Requests.Count >= 2, 10000);
        }

        public void Dispose() {
            foreach (Process process in new Process[] { site, server })
                if (!process.HasExited)
                    process.Kill();
        }
    }

    [CollectionDefinition("launcher")]
    public class LauncherCollection : ICollectionFixture<StandIns> { }

    static class Launcher {

        public static readonly String Bin = AppDomain.CurrentDomain.BaseDirectory;
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static String Folder() {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "valneria-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        public static void CopyFolder(String from, String to) {
            foreach (String file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
                String target = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }

        public static T Get<T>(object target, String name) {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(name, Any).GetValue(target is Type ? null : target);
        }

        public static object Call(object target, String name, params object[] args) {
            Type type = target as Type ?? target.GetType();
            return type.GetMethod(name, Any).Invoke(target is Type ? null : target, args);
        }

        /// <summary>Pumps the window messages until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int seconds) {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition()) {
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out");
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }

        /// <summary>Runs Program.Main in the folder, closing the first window it opens; returns that window.</summary>
        public static Form RunMain(String folder, params String[] args) {
            Environment.CurrentDirectory = folder;
            Form shown = null;
            EventHandler idle = (s, e) => {
                if (shown == null && Application.OpenForms.Count > 0)
                    (shown = Application.OpenForms[0]).Close();
            };
            Application.Idle += idle;
            try {
                Call(typeof(MainForm).Assembly.GetType("ValneRia.Program"), "Main", new object[] { args });
            } finally {
                Application.Idle -= idle;
                ReopenLog();
            }
            return shown;
        }

        /// <summary>Closing a MainForm closes the log of the process; the next MainForm of the tests needs it open.</summary>
        public static void ReopenLog() {
            typeof(MainForm).GetField("LogFile", Any).SetValue(null, Call(typeof(MainForm), "GetLogFile"));
        }

        private static SynchronizationContext testContext;

        /// <summary>Opens a launcher window in the folder; its awaits go on in the window's thread, as in the program.</summary>
        public static MainForm Open(String folder, String username) {
            Environment.CurrentDirectory = folder;
            testContext = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            MainForm form = new MainForm(username, "uuid-1", 2, null);
            form.Show();
            WaitFor(() => form.Visible, 10);
            return form;
        }

        public static void Close(MainForm form) {
            Get<Thread>(form, "ping").Abort();
            form.Dispose();
            Application.DoEvents();
            SynchronizationContext.SetSynchronizationContext(testContext);
        }

        /// <summary>Starts a program of Mono; what it prints goes to OutputDataReceived.</summary>
        public static Process Mono(String folder, String args) {
            Process process = Process.Start(new ProcessStartInfo("mono", args) { WorkingDirectory = folder, UseShellExecute = false, RedirectStandardOutput = true });
            process.BeginOutputReadLine();
            return process;
        }

        /// <summary>Starts the built launcher in the folder as a user would, with the loopback addresses of the tests.</summary>
        public static Process Run(String folder, String args) {
            File.Copy(Path.Combine(Bin, "ValneRia.exe"), Path.Combine(folder, "ValneRia.exe"), true);
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(folder, "ValneRia.exe.config"), true);
            return Mono(folder, "ValneRia.exe " + args);
        }

        /// <summary>The command line that the game stand-in recorded in the folder, or an empty one.</summary>
        public static String Game(String folder) {
            String args = Path.Combine(folder, "game.args");
            return File.Exists(args) ? String.Join(" ", File.ReadAllLines(args)) : "";
        }

        public static void Kill(String commandLine) {
            Process.Start("pkill", "-f " + commandLine).WaitForExit();
        }
    }
}
