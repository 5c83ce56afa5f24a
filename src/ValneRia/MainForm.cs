/*
 * Runs a borderless launcher window that logs a player in over HTTP, brings local game files in
 * line with a server-side hash list, and then starts the game as a Java child process. The
 * constructor reparents overlay controls onto picture-box backgrounds and starts a background
 * thread that polls the game server's player count every 30 seconds. Depending on its argument, it
 * also launches at once or resumes an update. Login leads to UpgradeAndStart, which runs
 * UpdateFiles on a worker thread and then either restarts the launcher executable after replacing
 * it or calls StartGame, which hides the form until the game exits. The canRun flag, the mcProcess
 * handle and the CanStart predicate together gate the login button, and every step writes to one
 * shared log file opened when the type initializes.
 */
using ValneRia.Properties;
using System;
using System.Buffers.Text;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using System.Windows.Forms;

namespace ValneRia {
    public class MainForm : Form {

        /// <summary>
        /// Read from the application config, with built-in defaults; int.Parse throws during type
        /// initialization if SERVER_PORT is configured with a non-integer value.
        /// </summary>
        private static readonly String SITE_ADDRESS = ConfigurationManager.AppSettings["SITE_ADDRESS"] ?? "https://launcher.example/";
        private static readonly String SERVER_IP = ConfigurationManager.AppSettings["SERVER_IP"] ?? "203.0.113.10";
        private static readonly int SERVER_PORT = int.Parse(ConfigurationManager.AppSettings["SERVER_PORT"] ?? "25830");
        /// <summary>
        /// Passed to the game as --uuid and saved to lastlogin; a successful authentication
        /// overwrites it with the returned user id.
        /// </summary>
        private String uuid;
        /// <summary>
        /// Heap size in gigabytes, emitted as -Xmx{RAM}G; trackBarRam keeps it in step through its
        /// Scroll callback.
        /// </summary>
        public int RAM;
        /// <summary>
        /// Null until the first start; CanStart and OnClosing use it to tell whether a game is
        /// still running.
        /// </summary>
        Process mcProcess;
        Thread ping;
        /// <summary>
        /// Cleared while UpdateFiles or InstallJava run and set again afterwards, so CanStart
        /// refuses a second login during an update.
        /// </summary>
        private bool canRun = true;
        /// <summary>
        /// Opened once when the type initializes and shared by LogLine and Log, including calls
        /// from the nested Downloader; OnClosing closes it.
        /// </summary>
        private static FileStream LogFile = GetLogFile();

        /// <summary>
        /// Checked by buttonLogin_Click; true only when no update is running, no game process is
        /// alive, and both text boxes hold text.
        /// </summary>
        public Func<bool> CanStart;

        private IContainer components;
        private Button buttonLogin;
        private Button buttonClose;
        private Button buttonMinimize;
        private Button buttonYT;
        private Button buttonDC;
        private Button buttonTG;
        private Button buttonVK;
        private TextBox UsernameTextBox;
        private TextBox PasswordTextBox;
        private Button buttonUsername;
        private ProgressBar progressBar;
        private Label labelOnline;
        private Button buttonMaximize;
        private PictureBox pictureBoxBG;
        private PictureBox pictureBoxHeader;
        private PictureBox pictureBoxFooter;
        private Button buttonProfile;
        private Button buttonServer;
        private Button buttonSettings;
        private Button buttonLogo;
        private PictureBox pictureBoxOnlineBG;
        private PictureBox pictureBoxOnlineText;
        private PictureBox pictureBoxLoginBG;
        private SkinPrevirew pictureBoxSkinBG;
        private Button buttonCloseSkin;
        private PictureBox pictureBoxUsernameBG;
        private Label labelSkinUsername;
        private Button buttonChangeSkin;
        private PictureBox pictureBoxChangeSkin;
        private PictureBox pictureBoxSettingsBG;
        private PictureBox pictureBoxRamUsage;
        private Button buttonCloseSettings;
        private CustomTrackBar trackBarRam;
        private Label labelUsername;
        private PictureBox pictureBoxLoading;
        private LoadingBar loadingBar;
        private Button buttonPassword;
        private Label labelPassword;

        /// <summary>
        /// username prefills the login box and uuid restores the saved id. RAM 0 means no saved
        /// value. An arg of "debug" starts the game in debug mode after the form loads; any other
        /// non-null arg is treated as an access token and starts the update immediately.
        /// </summary>
        public MainForm(String username, String uuid, int RAM, String arg) {
            InitializeComponent();
            // Registers the embedded-library resolver before later code first needs those
            // libraries.
            LoadAssemblies();

            // SetParent turns form-relative designer coordinates into parent-relative ones, so a
            // child must be moved before its own parent is reparented; otherwise the parent's
            // location would already be relative and the subtraction would be wrong.
            SetParent(pictureBoxLoading, loadingBar);
            SetParent(loadingBar, pictureBoxBG);
            // LoadingBar slides this picture box horizontally as its Progress changes.
            loadingBar.knob = pictureBoxLoading;

            SetParent(buttonLogo, pictureBoxHeader);
            SetParent(buttonProfile, pictureBoxHeader);
            SetParent(buttonServer, pictureBoxHeader);
            SetParent(buttonMinimize, pictureBoxHeader);
            SetParent(buttonMaximize, pictureBoxHeader);
            SetParent(buttonClose, pictureBoxHeader);
            SetParent(buttonSettings, pictureBoxHeader);

            SetParent(buttonYT, pictureBoxFooter);
            SetParent(buttonTG, pictureBoxFooter);
            SetParent(buttonVK, pictureBoxFooter);
            SetParent(buttonDC, pictureBoxFooter);

            SetParent(pictureBoxOnlineText, pictureBoxOnlineBG);
            SetParent(labelOnline, pictureBoxOnlineBG);
            SetParent(progressBar, pictureBoxOnlineBG);

            SetParent(labelUsername, buttonUsername);
            SetParent(buttonUsername, pictureBoxLoginBG);

            SetParent(labelPassword, buttonPassword);
            SetParent(buttonPassword, pictureBoxLoginBG);

            SetParent(pictureBoxChangeSkin, buttonChangeSkin);
            SetParent(buttonChangeSkin, pictureBoxSkinBG);
            SetParent(buttonCloseSkin, pictureBoxSkinBG);
            SetParent(labelSkinUsername, pictureBoxUsernameBG);
            SetParent(pictureBoxUsernameBG, pictureBoxSkinBG);

            SetParent(buttonCloseSettings, pictureBoxSettingsBG);
            SetParent(pictureBoxRamUsage, pictureBoxSettingsBG);
            SetParent(trackBarRam, pictureBoxSettingsBG);

            // Gives the skin preview access to UsernameTextBox when it paints.
            pictureBoxSkinBG.mainForm = this;
            // Starts on the main tab with the profile and settings panels hidden.
            buttonLogo_Click(buttonLogo, null);

            // The lambda reads the fields at call time, so it reflects the current state on every
            // check.
            CanStart = () => canRun && (mcProcess?.HasExited ?? true) && UsernameTextBox.Text.Length > 0 && PasswordTextBox.Text.Length > 0;

            UsernameTextBox.Text = username;
            this.uuid = uuid;
            // Shifting the byte count right by 30 gives whole gigabytes, rounded down; for
            // example, 17,179,869,184 bytes gives 16.
            trackBarRam.Maximum = (int)(new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory >> 30);
            // With no saved value, half the maximum is used; for example, a maximum of 16 gives 8.
            if (RAM == 0) {
                this.RAM = trackBarRam.Maximum >> 1;
            } else {
                this.RAM = RAM;
            }
            // Scroll is assigned before Value so that setting Value below pushes the clamped value
            // back into RAM through trackBarRam_Scroll.
            trackBarRam.Scroll = trackBarRam_Scroll;
            trackBarRam.Value = this.RAM;
            // Applies TLS 1.2 to the later HTTP requests made through ServicePointManager-based
            // clients.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.Expect100Continue = true;
            // A background thread does not keep the process alive after the form closes.
            ping = new Thread(PingServer) { IsBackground = true };
            // Starting on Load ensures the window handle exists before the thread's Invoke calls.
            Load += (s, e) => ping.Start();

            if (arg == "debug") {
                Load += (s, e) => StartGame("null", true);
            } else if (arg != null) {
                UpgradeAndStart(arg);
            }
        }

        /// <summary>
        /// Loads each embedded library from its bytes and keys it by simple name. The
        /// AssemblyResolve handler then answers any request with the same simple name, whatever
        /// version it asks for, and returns null for other names so normal resolution failure
        /// proceeds. Two libraries with the same simple name would make Add throw.
        /// </summary>
        private void LoadAssemblies() {
            Dictionary<String, Assembly> assemblies = new Dictionary<string, Assembly>();
            new List<byte[]>(){
                Resources.Microsoft_Bcl_AsyncInterfaces,
                Resources.System_Buffers,
                Resources.System_Memory,
                Resources.System_Numerics_Vectors,
                Resources.System_Runtime_CompilerServices_Unsafe,
                Resources.System_Text_Encodings_Web,
                Resources.System_Text_Json,
                Resources.System_Threading_Tasks_Extensions,
                Resources.System_ValueTuple
            }.ForEach(bytes => {
                Assembly assembly = Assembly.Load(bytes);
                assemblies.Add(assembly.GetName().Name, assembly);
            });
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) => {
                LogLine("Resolving " + args.Name);
                if (assemblies.TryGetValue(new AssemblyName(args.Name).Name, out Assembly assembly))
                    return assembly;
                return null;
            };
        }

        /// <summary>
        /// Subtracts the parent's location; for example, a target at (240,187) under a parent at
        /// (237,187) ends up at (3,0).
        /// </summary>
        private void SetParent(Control target, Control parent) {
            target.Parent = parent;
            target.Location = new Point(target.Location.X - parent.Location.X, target.Location.Y - parent.Location.Y);
        }

        /// <summary>
        /// Loops for the life of the process, once every 30 seconds. Any connect, read or parse
        /// exception is swallowed, so the label and bar keep their last values.
        /// </summary>
        void PingServer() {
            Action<String> updateLabel = s => labelOnline.Text = s;
            while (true) {
                try {
                    using (TcpClient client = new TcpClient(SERVER_IP, SERVER_PORT)) {
                        using (NetworkStream stream = client.GetStream()) {
                            stream.Write(new byte[] { 0xFE, 0x01 }, 0, 2);
                            if (stream.ReadByte() == 0xFF) {
                                // Reads a big-endian 16-bit count of UTF-16 characters and doubles
                                // it to get the byte length; for example, bytes 0x00 0x20 give 32
                                // characters, which is 64 bytes.
                                byte[] buffer = new BinaryReader(stream).ReadBytes(((stream.ReadByte() << 8) | stream.ReadByte()) * 2);
                                // The reply is split on NUL characters; fields 4 and 5 are shown
                                // as current and maximum.
                                String[] data = Encoding.BigEndianUnicode.GetString(buffer).Split('\0');
                                // Invoke runs the update on the UI thread, which owns the
                                // controls.
                                Invoke((Action)(() => {
                                    progressBar.Maximum = int.Parse(data[5]);
                                    progressBar.Value = int.Parse(data[4]);
                                }));
                                Invoke(updateLabel, $"{data[4]} / {data[5]}");
                            }
                        }
                    }
                } catch {}
                Thread.Sleep(30 * 1000);
            }
        }

        /// <summary>
        /// Posts hand-built JSON credentials to auth/authenticate under SITE_ADDRESS. A network
        /// exception is logged and a non-200 status just re-enables the controls. On 200, the
        /// method reads user.id into uuid and takes accessToken. It then hands over to
        /// UpgradeAndStart, leaving the controls disabled.
        /// </summary>
        private async void buttonLogin_Click(object sender, EventArgs e) {
            if (CanStart()) {
                DisableAll();
                using (HttpClient client = new HttpClient() { BaseAddress = new Uri(SITE_ADDRESS) }) {
                    HttpResponseMessage response;
                    try {
                        response = await client.PostAsync("auth/authenticate",
                            new StringContent($"{{\"username\":\"{JsonEncodedText.Encode(UsernameTextBox.Text).Value}\"," +
                                $"\"password\":\"{JsonEncodedText.Encode(PasswordTextBox.Text).Value}\"}}"));
                    } catch (Exception ex) {
                        LogLine(ex.ToString());
                        ReenableAll();
                        return;
                    }
                    if (response.StatusCode == HttpStatusCode.OK) {
                        JsonDocument data = JsonDocument.Parse(await response.Content.ReadAsStringAsync());
                        uuid = data.RootElement.GetProperty("user").GetProperty("id").GetString();
                        String token = data.RootElement.GetProperty("accessToken").GetString();
                        UpgradeAndStart(token);
                    } else {
                        ReenableAll();
                    }
                }
            }
        }

        /// <summary>
        /// Saves username, uuid and RAM as three lines of lastlogin before updating. If the
        /// launcher executable was replaced, it starts the new copy with the token as its only
        /// argument and closes; the new instance's constructor then passes that argument straight
        /// back into UpgradeAndStart.
        /// </summary>
        private async void UpgradeAndStart(String token) {
            DisableAll();
            File.WriteAllLines("lastlogin", new string[] { UsernameTextBox.Text, uuid, RAM.ToString() });
            loadingBar.Progress = 0;
            loadingBar.Visible = true;
            bool wasUpdated;
            try {
                // UpdateFiles runs on a pool thread; the loading bar marshals its own updates back
                // to the UI thread.
                wasUpdated = await Task.Run(UpdateFiles);
            } catch (Exception ex) {
                LogLine(ex.ToString());
                loadingBar.Visible = false;
                // Failure clears the in-progress state so a later login attempt is allowed.
                canRun = true;
                ReenableAll();
                return;
            }
            loadingBar.Visible = false;
            if (wasUpdated) {
                Process.Start("ValneRia.exe", token);
                Close();
            } else {
                StartGame(token, false);
            }
        }

        private void DisableAll() {
            UsernameTextBox.Enabled = PasswordTextBox.Enabled = buttonLogin.Enabled = false;
        }

        private void ReenableAll() {
            UsernameTextBox.Enabled = PasswordTextBox.Enabled = buttonLogin.Enabled = true;
        }

        /// <summary>
        /// Stops the polling thread, kills a game that is still running, and closes the shared log
        /// file.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            ping?.Abort();
            if (mcProcess?.HasExited == false)
                mcProcess.Kill();
            LogFile.Close();
        }

        /// <summary>
        /// Quotes a value for the Windows command line. Backslashes before a quote are doubled and
        /// the quote is escaped, and trailing backslashes are doubled so the closing quote stays a
        /// delimiter. For example, a\"b becomes "a\\\"b" and ab\ becomes "ab\\"; null becomes "".
        /// </summary>
        private static String QuoteArgument(String value) {
            String escaped = Regex.Replace(value ?? "", "(\\\\*)\"", "$1$1\\\"");
            return "\"" + Regex.Replace(escaped, "(\\\\+)$", "$1$1") + "\"";
        }

        /// <summary>
        /// Debug mode uses java.exe and adds -Xdebug; otherwise javaw.exe is used. The form is
        /// hidden while WaitForExit blocks the UI thread until the game ends. Afterwards, debug
        /// mode closes the launcher; otherwise the form is re-shown and logins are allowed again.
        /// </summary>
        private void StartGame(String token, bool debug) {
            CheckMCOptions();
            String java;
            if (debug) {
                java = "jre\\bin\\java.exe";
                LogLine("Startings game in a debug mode");
            } else {
                java = "jre\\bin\\javaw.exe";
                LogLine("Startings game");
            }
            // All paths are relative, so they resolve against the current directory; RAM 8
            // produces -Xmx8G, and only the username is quoted.
            ProcessStartInfo startInfo = new ProcessStartInfo(java, $"-Djava.library.path=bin\\natives -cp lib\\forge-1.12.2-14.23.5.2860.jar;lib\\asm-debug-all-5.2.jar;lib\\launchwrapper-1.12.jar;lib\\jline-3.5.1.jar;lib\\akka-actor_2.11-2.3.3.jar;lib\\config-1.2.1.jar;lib\\scala-actors-migration_2.11-1.1.0.jar;lib\\scala-compiler-2.11.1.jar;lib\\scala-continuations-library_2.11-1.0.2_mc.jar;lib\\scala-continuations-plugin_2.11.1-1.0.2_mc.jar;lib\\scala-library-2.11.1.jar;lib\\scala-parser-combinators_2.11-1.0.1.jar;lib\\scala-reflect-2.11.1.jar;lib\\scala-swing_2.11-1.0.1.jar;lib\\scala-xml_2.11-1.0.2.jar;lib\\lzma-0.0.1.jar;lib\\vecmath-1.5.2.jar;lib\\trove4j-3.0.3.jar;lib\\maven-artifact-3.5.3.jar;lib\\jopt-simple-5.0.3.jar;lib\\log4j-api-2.15.0.jar;lib\\log4j-core-2.15.0.jar;lib\\patchy-1.3.9.jar;lib\\oshi-core-1.1.jar;lib\\jna-4.4.0.jar;lib\\platform-3.4.0.jar;lib\\icu4j-core-mojang-51.2.jar;lib\\codecjorbis-20101023.jar;lib\\codecwav-20101023.jar;lib\\libraryjavasound-20101123.jar;lib\\librarylwjglopenal-20100824.jar;lib\\soundsystem-20120107.jar;lib\\netty-all-4.1.9.Final.jar;lib\\guava-21.0.jar;lib\\commons-lang3-3.5.jar;lib\\commons-io-2.5.jar;lib\\commons-codec-1.10.jar;lib\\jinput-2.0.5.jar;lib\\jutils-1.0.0.jar;lib\\gson-2.8.0.jar;lib\\authlib-1.5.25.jar;lib\\realms-1.10.22.jar;lib\\commons-compress-1.8.1.jar;lib\\httpclient-4.3.3.jar;lib\\commons-logging-1.1.3.jar;lib\\httpcore-4.3.2.jar;lib\\fastutil-7.1.0.jar;lib\\log4j-api-2.8.1.jar;lib\\log4j-core-2.8.1.jar;lib\\lwjgl-2.9.4-nightly-20150209.jar;lib\\lwjgl_util-2.9.4-nightly-20150209.jar;lib\\text2speech-1.10.3.jar;bin\\minecraft.jar {(debug ? "-Xdebug" : "")} -XX:+UnlockExperimentalVMOptions -XX:+UseG1GC -XX:G1NewSizePercent=20 -XX:G1ReservePercent=20 -XX:MaxGCPauseMillis=50 -XX:G1HeapRegionSize=32M -Dfml.ignoreInvalidMinecraftCertificates=true -Dfml.ignorePatchDiscrepancies=true -Djava.net.preferIPv4Stack=true -Xmx{RAM}G net.minecraft.launchwrapper.Launch --version \"Forge 1.12.2\" --assetsDir assets --assetIndex 1.12 --tweakClass net.minecraftforge.fml.common.launcher.FMLTweaker --versionType Forge --server {SERVER_IP} --port {SERVER_PORT} --username {QuoteArgument(UsernameTextBox.Text)} --uuid {uuid} --accessToken {token}");
            try {
                mcProcess = Process.Start(startInfo);
            } catch (Exception ex) {
                mcProcess = null;
                LogLine("Starting game error: ");
                LogLine(ex.ToString());
            }
            Hide();
            mcProcess?.WaitForExit();
            // When starting failed, mcProcess?.ExitCode is null, which compares unequal to 0, so
            // that case is logged here too.
            if (mcProcess?.ExitCode != 0)
                LogLine("Minecraft process errored");
            if (debug)
                Close();
            else {
                ReenableAll();
                Show();
                Activate();
                canRun = true;
            }
        }

        /// <summary>
        /// Reads the sendpokemon binding code, defaulting to 19 (0x13) and appending that line when
        /// it is absent. It resets any of the three listed bindings that share that code to 0. For
        /// example, sendpokemon:25 with key_key.jei.showRecipe:25 turns the latter into :0. A
        /// missing file is created with those three bindings set to 0.
        /// </summary>
        private void CheckMCOptions() {
            if (File.Exists("options.txt")) {
                String content = File.ReadAllText("options.txt");
                int key = 0x13;
                if (!GetKey(content, "key_key.sendpokemon", ref key))
                    content += "\nkey_key.sendpokemon:19\n";
                NullKey(ref content, "key_invtweaks.key.sort", key);
                NullKey(ref content, "key_key.oxygen_core.accept", key);
                NullKey(ref content, "key_key.jei.showRecipe", key);
                File.WriteAllText("options.txt", content);
            } else {
                File.WriteAllText("options.txt", "key_invtweaks.key.sort:0\nkey_key.oxygen_core.accept:0\nkey_key.jei.showRecipe:0\n");
            }
        }

        /// <summary>
        /// Takes the first "key:digits" match; when nothing matches, value keeps the default passed
        /// in.
        /// </summary>
        private bool GetKey(String options, String key, ref int value) {
            Match match = Regex.Match(options, key + ":(\\d+)");
            return match.Success && int.TryParse(match.Groups[1].Value, out value);
        }

        /// <summary>
        /// Plain substring replacement of "key:value" with "key:0".
        /// </summary>
        private void NullKey(ref String options, String key, int value) {
            options = options.Replace($"{key}:{value}", $"{key}:0");
        }

        /// <summary>
        /// Called from UpdateFiles on a worker thread. It downloads jre.zip fully into memory,
        /// reporting 0–100 percent to the loading bar, then extracts it into jre. Blocking on
        /// .Result keeps the calling thread waiting until the download ends; a failure surfaces as
        /// an exception to UpdateFiles' caller.
        /// </summary>
        public void InstallJava() {
            canRun = false;
            loadingBar.Maximum = 100;
            LogLine("Скачивание Java");
            loadingBar.Progress = 0;
            using (WebClient client = new WebClient()) {
                client.DownloadProgressChanged += (s, d) => loadingBar.Progress = d.ProgressPercentage;
                using (MemoryStream stream = new MemoryStream(Task.Run(() => client.DownloadDataTaskAsync(new Uri(SITE_ADDRESS + "Launcher/jre.zip"))).Result)) {
                    LogLine("Распаковка Java");
                    using (ZipArchive archive = new ZipArchive(stream))
                        archive.ExtractToDirectory("jre");
                    LogLine("Java установлена");
                }
            }
            canRun = true;
        }

        /// <summary>
        /// A pool of WebClients sharing one base address, where IsBusy marks the clients currently
        /// in use; every client is created up front in the constructor.
        /// </summary>
        class Downloader : IDisposable {

            private WebClient[] Clients;
            private Dictionary<WebClient, bool> IsBusy = new Dictionary<WebClient, bool>();

            public Downloader(String baseAddress, int maxThreads) {
                Clients = new WebClient[maxThreads];
                for (int i = 0; i < maxThreads; i++)
                    IsBusy.Add(Clients[i] = new WebClient() { BaseAddress = baseAddress }, false);
            }

            /// <summary>
            /// Cycles through indexes modulo the pool size until it finds a client marked free; for
            /// example, with 20 clients index 19 wraps to 0.
            /// </summary>
            public WebClient SelectClient() {
                int i = 0;
                while (IsBusy[Clients[i]])
                    i = (i + 1) % Clients.Length;
                return Clients[i];
            }

            public void DownloadFile(String file) {
                WebClient client = SelectClient();
                IsBusy[client] = true;
                MainForm.LogLine("Downloading " + file);
                DownloadFile(client, file);
            }

            /// <summary>
            /// The relative path is URL-path-encoded (a space becomes %20), resolved against
            /// BaseAddress, and saved under the same relative local path. A WebException is logged
            /// and rethrown.
            /// </summary>
            private void DownloadFile(WebClient client, String file) {
                try {
                    client.DownloadFile(HttpUtility.UrlPathEncode(file), file);
                } catch (WebException e) {
                    MainForm.LogLine($"Eroor while downloading of {file}:" +
                        $"\n{e}");
                    throw e;
                }
                IsBusy[client] = false;
            }

            /// <summary>
            /// The caller passes an absolute URL here, so the client's BaseAddress plays no part.
            /// </summary>
            public byte[] DownloadData(String address) {
                LogLine("Downloading " + address);
                WebClient client = SelectClient();
                IsBusy[client] = true;
                byte[] data = client.DownloadData(address);
                IsBusy[client] = false;
                return data;
            }

            public void Dispose() {
                foreach (WebClient client in Clients)
                    client.Dispose();
            }

        }

        /// <summary>
        /// Returns true only after replacing the launcher executable, which tells the caller to
        /// restart. Local files are ValneRia.exe, if present, plus every file under the update
        /// directories. They are checked against a server list of path/hash pairs: mismatches are
        /// re-downloaded, files not on the list are deleted, and listed files still missing are
        /// downloaded at the end.
        /// </summary>
        private bool UpdateFiles() {
            LogLine("Start update");
            canRun = false;
            List<String> files = new List<String>();
            // The launcher is listed first, so a self-update returns before any other file is
            // touched.
            if (File.Exists("ValneRia.exe"))
                files.Add("ValneRia.exe");
            if (!Directory.Exists("assets"))
                DownloadAssets();
            if (!Directory.Exists("jre"))
                InstallJava();
            List<String> directories = GetUpdateDirectories();
            // Each directory's subdirectories are inserted right after it while Count grows, so
            // every nested directory is visited once; for example, [mods, lib] with mods\a becomes
            // [mods, mods\a, lib].
            for (int i = 0; i < directories.Count; i++) {
                directories.InsertRange(i + 1, Directory.GetDirectories(directories[i]));
            }
            directories.ForEach(dir => files.AddRange(Directory.GetFiles(dir)));
            LogLine($"Localy {files.Count} files in {directories.Count} directories");
            Downloader client = new Downloader(SITE_ADDRESS + "Launcher/", 20);
            // Lines alternate between a relative path, which must match local paths such as
            // mods\x.jar exactly, and its hash. The Length - 1 bound skips the empty item after a
            // final newline: "a\nH1\nb\nH2\n" splits into 5 items and yields two pairs. A repeated
            // path makes Add throw.
            String[] data = Encoding.UTF8.GetString(client.DownloadData(SITE_ADDRESS + "Launcher/hashes")).Split('\n');
            Dictionary<String, String> hashes = new Dictionary<string, string>();
            for (int i = 0; i < data.Length - 1; i += 2)
                hashes.Add(data[i], data[i + 1]);
            LogLine($"Total {hashes.Count} hashes");
            // Each local file missing from the list raises Maximum by one and also advances
            // Progress, so the bar ends exactly full. Maximum becomes matched + missing + extra
            // files.
            loadingBar.Maximum = hashes.Count;
            loadingBar.Progress = 0;
            SHA256 hashAlgorithm = SHA256.Create();
            for (int i = 0; i < files.Count; i++) {
                String file = files[i];
                Log($"Checking {file}: ");
                if (hashes.ContainsKey(file)) {
                    FileStream fileStream = File.OpenRead(file);
                    // BitConverter gives uppercase hex with dashes, such as "AB-01", which becomes
                    // "AB01"; server hashes must use the same uppercase form to compare equal.
                    String hash = BitConverter.ToString(hashAlgorithm.ComputeHash(fileStream)).Replace("-", string.Empty);
                    fileStream.Dispose();
                    if (hash != hashes[file]) {
                        LogLine("Wrong hash, removing and adding to download queue");
                        if (file == "ValneRia.exe") {
                            // Renaming the running executable frees the name for the new copy,
                            // since a running executable can be renamed on Windows but not
                            // overwritten.
                            File.Move(Application.ExecutablePath, "ValneRia.exe.old");
                            client.DownloadFile(file);
                            client.Dispose();
                            hashAlgorithm.Dispose();
                            return true;
                        } else {
                            File.Delete(file);
                            client.DownloadFile(file);
                        }
                    } else {
                        LogLine("Ok");
                    }
                    // Removing checked entries leaves only server files that are absent locally.
                    hashes.Remove(file);
                } else {
                    LogLine("Not present on server, removing");
                    File.Delete(file);
                    loadingBar.Maximum++;
                }
                loadingBar.Progress++;
            }
            hashAlgorithm.Dispose();
            LogLine($"{hashes.Count} server files left after checking local files. Downloading");
            foreach (String file in hashes.Keys) {
                // A top-level file has an empty directory name, so nothing is created;
                // "mods\x.jar" yields "mods".
                String dir = Path.GetDirectoryName(file);
                if (dir.Length > 0 && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                client.DownloadFile(file);
                loadingBar.Progress++;
            }
            client.Dispose();
            return false;
        }

        /// <summary>
        /// Removes any existing assets folder, downloads assets.zip into memory with percent
        /// progress, and extracts it into assets.
        /// </summary>
        public void DownloadAssets() {
            LogLine("Downloading assets");
            if (Directory.Exists("assets"))
                Directory.Delete("assets", true);
            using (WebClient client = new WebClient()) {
                loadingBar.Maximum = 100;
                client.DownloadProgressChanged += (s, d) => loadingBar.Progress = d.ProgressPercentage;
                loadingBar.Progress = 0;
                using (MemoryStream stream = new MemoryStream(Task.Run(() => client.DownloadDataTaskAsync(new Uri(SITE_ADDRESS + "Launcher/assets.zip"))).Result)) {
                    LogLine("Assets downloaded. Extracting");
                    using (ZipArchive archive = new ZipArchive(stream))
                        archive.ExtractToDirectory("assets");
                    LogLine("Assets extracted");
                }
            }
        }

        /// <summary>
        /// Only these top-level folders are hash-synced, and missing ones are skipped here. Their
        /// files are still fetched afterwards through the leftover hash entries.
        /// </summary>
        List<String> GetUpdateDirectories() {
            List<String> directories = new List<string>();
            foreach (String dir in new String[] { "mods", "config", "pixelmon", "bin", "lib", "shaderpacks" })
                if (Directory.Exists(dir))
                    directories.Add(dir);
            return directories;
        }

        /// <summary>Returns a new log file.</summary>
        private static FileStream GetLogFile() {
            // The file name carries the current time to the second, with dashes instead of colons
            // because colons are not allowed in Windows file names.
            if (!Directory.Exists("Launcher logs"))
                Directory.CreateDirectory("Launcher logs");
            try {
                return File.Open(Path.Combine("Launcher logs", "Launcher log " + DateTime.Now.ToString("dd.MM.yyyy HH-mm-ss") + ".txt"), FileMode.Create, FileAccess.Write, FileShare.Read);
            } catch {
                // When the plain name cannot be opened, suffixes 0, 1, ... are tried. The filter
                // swallows failures while i is below 100, so the failure at i = 100 escapes and
                // fails type initialization.
                for (int i = 0; true; i++)
                    try {
                        return File.Open(Path.Combine("Launcher logs", String.Format("Launcher log {0}-{1}.txt", DateTime.Now.ToString("dd.MM.yyyy HH-mm-ss"), i)), FileMode.Create, FileAccess.Write, FileShare.Read);
                    } catch when (i < 100) { }
            }
        }

        /// <summary>
        /// Echoes to the console and appends the message as UTF-8 followed by CRLF to the shared
        /// log.
        /// </summary>
        public static void LogLine(String message) {
            Console.WriteLine(message);

            byte[] bytesMessage = Encoding.UTF8.GetBytes(message + "\r\n");
            LogFile.Write(bytesMessage, 0, bytesMessage.Length);
        }

        /// <summary>
        /// Writes without a line end, so a following LogLine finishes the same line, as in
        /// UpdateFiles' "Checking x: " followed by "Ok".
        /// </summary>
        public static void Log(String message) {
            Console.Write(message);

            byte[] bytesMessage = Encoding.UTF8.GetBytes(message);
            LogFile.Write(bytesMessage, 0, bytesMessage.Length);
        }

        private void buttonClose_Click(object sender, EventArgs e) {
            Close();
        }

        private void minimize_Click(object sender, EventArgs e) {
            WindowState = FormWindowState.Minimized;
        }

        private void buttonMaximize_Click(object sender, EventArgs e) {
            WindowState = WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
        }

        private void buttonYT_Click(object sender, EventArgs e) {
            Process.Start("https://www.youtube.com/channel/EXAMPLE_CHANNEL");
        }

        private void buttonDC_Click(object sender, EventArgs e) {
            Process.Start("https://discord.gg/example");
        }

        private void buttonTG_Click(object sender, EventArgs e) {
            Process.Start("https://t.me/example");
        }

        private void buttonVK_Click(object sender, EventArgs e) {
            Process.Start("https://vk.com/example");
        }

        /// <summary>
        /// The text boxes sit beneath the background picture boxes in z-order, so these labels are
        /// what the user sees.
        /// </summary>
        private void UsernameTextBox_TextChanged(object sender, EventArgs e) {
            labelUsername.Text = labelSkinUsername.Text = UsernameTextBox.Text;
        }

        /// <summary>
        /// Shows one asterisk per character; five typed characters give "*****".
        /// </summary>
        private void PasswordTextBox_TextChanged(object sender, EventArgs e) {
            labelPassword.Text = "";
            for (int i = 0; i < PasswordTextBox.Text.Length; i++)
                labelPassword.Text += "*";
        }

        /// <summary>
        /// Restores the placeholder when the box is empty and resets the highlighted background.
        /// </summary>
        private void UsernameTextBox_LostFocus(object sender, EventArgs e) {
            if (UsernameTextBox.Text.Length == 0)
                labelUsername.Text = labelSkinUsername.Text = "Логин";
            buttonUsername.BackgroundImage = Resources.roundedRect;
        }

        private void PasswordTextBox_LostFocus(object sender, EventArgs e) {
            if (PasswordTextBox.Text.Length == 0)
                labelPassword.Text = "Пароль";
            buttonPassword.BackgroundImage = Resources.roundedRect;
        }

        /// <summary>
        /// Clears the placeholder, highlights the field, and moves focus to the covered text box
        /// with the caret at the end.
        /// </summary>
        private void buttonUsername_Click(object sender, EventArgs e) {
            if (UsernameTextBox.Text.Length == 0)
                labelUsername.Text = labelSkinUsername.Text = "";
            buttonUsername.BackgroundImage = Resources.roundedRectWhite;
            UsernameTextBox.Focus();
            UsernameTextBox.SelectionStart = UsernameTextBox.Text.Length;
            UsernameTextBox.SelectionLength = 0;
        }

        private void buttonPassword_Click(object sender, EventArgs e) {
            if(PasswordTextBox.Text.Length == 0)
                labelPassword.Text = "";
            buttonPassword.BackgroundImage = Resources.roundedRectWhite;
            PasswordTextBox.Focus();
            PasswordTextBox.SelectionStart = PasswordTextBox.Text.Length;
            PasswordTextBox.SelectionLength = 0;
        }

        private bool isDragging;
        private Point lastLocation;

        /// <summary>
        /// lastLocation is in header coordinates. Because the form follows the mouse, each move's
        /// offset from it is the drag distance; for example, pressing at (10,5) and moving to
        /// (14,7) shifts the form by (4,2).
        /// </summary>
        private void Header_MouseDown(object sender, MouseEventArgs e) {
            isDragging = true;
            lastLocation = e.Location;
        }

        private void Header_MouseMove(object sender, MouseEventArgs e) {
            if (isDragging)
                Location = new Point(
                    Location.X + e.Location.X - lastLocation.X,
                    Location.Y + e.Location.Y - lastLocation.Y);
        }

        private void Header_MouseUp(object sender, MouseEventArgs e) {
            isDragging = false;
        }

        private void SetVisibilityMainTab(bool visibility) {
            pictureBoxOnlineBG.Visible = visibility;
            pictureBoxLoginBG.Visible = visibility;
            buttonLogin.Visible = visibility;
        }
        private void SetVisibilityProfileTab(bool visibility) {
            pictureBoxSkinBG.Visible = visibility;
        }
        private void SetVisibilityServerTab(bool visibility) {
            pictureBoxSettingsBG.Visible = visibility;
        }

        /// <summary>
        /// The close buttons of the skin and settings panels reuse this handler, and the settings
        /// button reuses buttonServer_Click.
        /// </summary>
        private void buttonLogo_Click(object sender, EventArgs e) {
            SetVisibilityMainTab(true);
            SetVisibilityProfileTab(false);
            SetVisibilityServerTab(false);
            Invalidate();
        }

        private void buttonProfile_Click(object sender, EventArgs e) {
            SetVisibilityMainTab(false);
            SetVisibilityProfileTab(true);
            SetVisibilityServerTab(false);
            Invalidate();
        }

        private void buttonServer_Click(object sender, EventArgs e) {
            SetVisibilityMainTab(false);
            SetVisibilityProfileTab(false);
            SetVisibilityServerTab(true);
            Invalidate();
        }

        private void trackBarRam_Scroll(int value) {
            RAM = value;
        }

        /// <summary>
        /// A one-pixel bar inside a border. OnPaintBackground recreates the pen from ForeColor, and
        /// OnPaint uses it to draw from x 1 to (Width - 2) * Value / Maximum + 1. For example,
        /// Width 158, Value 10 and Maximum 50 give a line up to x 32.
        /// </summary>
        public class ProgressBar : Control {

            private Pen pen;
            private int val;
            public int Value {
                get => val;
                set {
                    val = value;
                    Invalidate();
                }
            }

            public int Maximum = 100;

            public ProgressBar() {
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                DoubleBuffered = true;
            }

            protected override void OnPaintBackground(PaintEventArgs e) {
                pen?.Dispose();
                pen = new Pen(ForeColor);

                base.OnPaintBackground(e);
                e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
            }

            protected override void OnPaint(PaintEventArgs e) {
                int valuePosition = (Width - 2) * Value / Maximum;
                e.Graphics.DrawLine(pen, 1, 1, valuePosition + 1, 1);
            }

        }

        /// <summary>
        /// Each paint compares the username with the last one fetched and starts a new download
        /// when it differs; an empty name drops the preview. The 16×32-unit preview is drawn at
        /// (55,45), scaled four times with nearest-neighbour sampling.
        /// </summary>
        public class SkinPrevirew : PictureBox {

            public MainForm mainForm;
            String lastUsername;
            private Bitmap skinPreview;

            protected override void OnPaint(PaintEventArgs e) {
                base.OnPaint(e);
                if (mainForm == null)
                    return;
                String username = mainForm.UsernameTextBox.Text;
                if (username.Length > 0) {
                    if (username != lastUsername)
                        DownloadSkin(username);
                } else {
                    skinPreview?.Dispose();
                    skinPreview = null;
                }
                if (skinPreview != null) {
                    e.Graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.Half;
                    e.Graphics.DrawImage(skinPreview, new Rectangle(55, 45, skinPreview.Width * 4, skinPreview.Height * 4));
                }
            }

            /// <summary>
            /// Copies a partWidth × partHeight block from (partStartX, partStartY) on the sheet to
            /// (startX, startY) on the preview, with all coordinates given in 64-wide sheet units
            /// and multiplied by factor.
            /// </summary>
            private void DrawPart(Graphics g, Image source, int startX, int startY, int partStartX, int partStartY, int partWidth, int partHeight, int factor) {
                g.DrawImage(source, startX * factor, startY * factor, new Rectangle(partStartX * factor, partStartY * factor, partWidth * factor, partHeight * factor), GraphicsUnit.Pixel);
            }

            /// <summary>
            /// Flips horizontally, so sheet column x moves to Width - 1 - x. On a 64-wide sheet,
            /// the arm at x 44–47 lands at 16–19 and the leg at 4–7 lands at 56–59, which are the
            /// offsets used below.
            /// </summary>
            private Bitmap MirrorImage(Bitmap original) {
                Bitmap mirroredImage = new Bitmap(original.Width, original.Height);

                mirroredImage.SetResolution(original.HorizontalResolution, original.VerticalResolution);

                Graphics g = Graphics.FromImage(mirroredImage);
                g.DrawImage(original, 0, 0);
                g.Dispose();

                mirroredImage.RotateFlip(RotateFlipType.RotateNoneFlipX);

                return mirroredImage;
            }

            /// <summary>
            /// lastUsername is set before the first await, so repaints during the request do not
            /// start another one. The server's reply is an array of profiles; in the first profile,
            /// the "textures" property holds base64 JSON with textures.SKIN.url and an optional
            /// metadata.model of "slim".
            /// </summary>
            private async void DownloadSkin(String username) {
                skinPreview?.Dispose();
                skinPreview = null;
                lastUsername = username;
                using (HttpClient client = new HttpClient() { BaseAddress = new Uri(MainForm.SITE_ADDRESS) }) {
                    HttpResponseMessage response;
                    try {
                        response = await client.PostAsync("profiles/minecraft",
                            new StringContent($"[\"{username}\"]"));
                    } catch (Exception ex) {
                        LogLine(ex.ToString());
                        return;
                    }
                    if (response.StatusCode == HttpStatusCode.OK) {
                        String resp = await response.Content.ReadAsStringAsync();
                        LogLine(resp);
                        JsonDocument data = JsonDocument.Parse(resp);
                        JsonElement properties;
                        LogLine($"Found {data.RootElement.GetArrayLength()} users");
                        if (data.RootElement.GetArrayLength() > 0 && data.RootElement[0].TryGetProperty("properties", out properties)) {
                            foreach (JsonElement element in properties.EnumerateArray()) {
                                JsonElement name;
                                if (element.TryGetProperty("name", out name) && name.GetString() == "textures") {
                                    JsonElement textures = JsonDocument.Parse(DecodeBase64(element.GetProperty("value").GetString())).RootElement.GetProperty("textures"),
                                        skinData, skinLink;
                                    if (!textures.TryGetProperty("SKIN", out skinData) ||
                                        !skinData.TryGetProperty("url", out skinLink))
                                        break;
                                    using (Stream skinStream = await client.GetStreamAsync(skinLink.GetString())) {
                                        Bitmap skin = (Bitmap)Image.FromStream(skinStream);
                                        bool isSlim = skinData.TryGetProperty("metadata", out JsonElement meta) && meta.TryGetProperty("model", out JsonElement model) && model.GetString() == "slim";
                                        // A 128-wide sheet gives factor 2 and a 32×64 preview.
                                        int factor = skin.Width / 64;
                                        skinPreview?.Dispose();
                                        skinPreview = new Bitmap(16 * factor, 32 * factor);
                                        skinPreview.SetResolution(skin.HorizontalResolution, skin.VerticalResolution);
                                        Graphics g = Graphics.FromImage(skinPreview);
                                        // A square sheet has its own left limbs and is drawn
                                        // directly, each region twice from two sheet areas. The
                                        // slim model narrows the arms to 3 units, starting one
                                        // unit further in. Other sheets take their missing limbs
                                        // from the mirrored image.
                                        if (skin.Width == skin.Height) {
                                            int i = isSlim ? 1 : 0;
                                            DrawPart(g, skin, 4, 0, 8, 8, 8, 8, factor);
                                            DrawPart(g, skin, 4, 0, 40, 8, 8, 8, factor);
                                            DrawPart(g, skin, i, 8, 44, 20, 4 - i, 12, factor);
                                            DrawPart(g, skin, i, 8, 44, 36, 4 - i, 12, factor);
                                            DrawPart(g, skin, 4, 8, 20, 20, 8, 12, factor);
                                            DrawPart(g, skin, 4, 8, 20, 36, 8, 12, factor);
                                            DrawPart(g, skin, 12, 8, 36, 52, 4 - i, 12, factor);
                                            DrawPart(g, skin, 12, 8, 52, 52, 4 - i, 12, factor);
                                            DrawPart(g, skin, 4, 20, 4, 20, 4, 12, factor);
                                            DrawPart(g, skin, 4, 20, 4, 36, 4, 12, factor);
                                            DrawPart(g, skin, 8, 20, 20, 52, 4, 12, factor);
                                            DrawPart(g, skin, 8, 20, 4, 52, 4, 12, factor);
                                        } else {
                                            DrawPart(g, skin, 4, 0, 8, 8, 8, 8, factor);
                                            DrawPart(g, skin, 4, 0, 40, 8, 8, 8, factor);
                                            DrawPart(g, skin, 0, 8, 44, 20, 4, 12, factor);
                                            DrawPart(g, skin, 4, 8, 20, 20, 8, 12, factor);
                                            DrawPart(g, skin, 4, 20, 4, 20, 4, 12, factor);
                                            using (Bitmap mirrored = MirrorImage(skin)) {
                                                DrawPart(g, mirrored, 12, 8, 16, 20, 4, 12, factor);
                                                DrawPart(g, mirrored, 8, 20, 56, 20, 4, 12, factor);
                                            }
                                        }
                                        g.Dispose();
                                        skin.Dispose();
                                    }
                                    Invalidate();
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Decodes in place, since base64 output never exceeds its input, and bytesWritten
            /// bounds the result; for example, 8 characters give at most 6 bytes.
            /// </summary>
            private String DecodeBase64(String input) {
                Span<byte> buffer = new Span<Byte>(Encoding.UTF8.GetBytes(input));
                Base64.DecodeFromUtf8InPlace(buffer, out int bytesWritten);
                return Encoding.UTF8.GetString(buffer.ToArray(), 0, bytesWritten);
            }

        }

        /// <summary>
        /// Value is clamped to [1, Maximum], moves the knob, and reports the clamped value through
        /// Scroll on every set.
        /// </summary>
        public class CustomTrackBar : Control {

            public Action<int> Scroll;
            private int knobX;
            private int _value;
            public int Value {
                get => _value;
                set {
                    _value = Math.Max(Math.Min(value, Maximum), 1);
                    // For example, Width 166, Maximum 16 and Value 8 give 8 * 157 / 16 = 78.
                    knobX = _value * (Width - 9) / Maximum;
                    if (Scroll != null)
                        Scroll(_value);
                    Invalidate();
                }
            }

            public int Maximum = 1;
            private bool isDragging;

            public CustomTrackBar() {
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
                DoubleBuffered = true;
            }

            protected override void OnPaint(PaintEventArgs e) {
                Pen pen = new Pen(ForeColor);
                e.Graphics.DrawRectangle(pen, 4, 4, Width - 9, Height - 9);
                e.Graphics.FillRectangle(new SolidBrush(ForeColor), 5, 5, knobX, Height - 10);
                e.Graphics.FillEllipse(Brushes.Black, knobX, 0, 8, Height - 1);
                e.Graphics.DrawEllipse(pen, knobX, 0, 8, Height - 1);
            }

            protected override void OnMouseDown(MouseEventArgs e) {
                base.OnMouseDown(e);
                if (e.Button == MouseButtons.Left && InRange(e.X))
                    isDragging = true;
            }

            protected override void OnMouseMove(MouseEventArgs e) {
                base.OnMouseMove(e);
                // Maps the mouse x back to a value with integer division; x 78 gives 78 * 16 / 157
                // = 7, and the setter then clamps it.
                if (isDragging)
                    Value = e.X * Maximum / (Width - 9);
            }

            protected override void OnMouseUp(MouseEventArgs e) {
                base.OnMouseUp(e);
                isDragging = false;
            }

            /// <summary>
            /// Strict bounds around the 8-pixel knob, so dragging starts only on the knob itself.
            /// </summary>
            private bool InRange(int mouseX) {
                return mouseX > knobX && mouseX < knobX +8;
            }
        }

        /// <summary>
        /// Toggles on double-click as well, because the second click of a quick pair raises
        /// MouseDoubleClick instead of MouseClick. The filled dot is inset by 3 and is 7 smaller; a
        /// 15×15 box gets an 8×8 dot at (3,3).
        /// </summary>
        class CustomCheckBox : Control {

            public bool IsChecked;
            public int inset = 3, shrink = 7;

            public CustomCheckBox() {
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
                DoubleBuffered = true;
            }

            public void Switch() {
                IsChecked = !IsChecked;
                Invalidate();
            }

            protected override void OnPaint(PaintEventArgs e) {
                Pen pen = new Pen(ForeColor);
                e.Graphics.FillEllipse(Brushes.Black, 0, 0, Width - 1, Height - 1);
                e.Graphics.DrawEllipse(pen, 0, 0, Width - 1, Height - 1);
                if (IsChecked)
                    e.Graphics.FillEllipse(new SolidBrush(ForeColor), inset, inset, Width - shrink, Height - shrink);
            }

            protected override void OnMouseClick(MouseEventArgs e) {
                base.OnMouseClick(e);
                Switch();
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e) {
                base.OnMouseDoubleClick(e);
                Switch();
            }
        }

        /// <summary>
        /// Progress ignores unchanged values and uses Invoke, so worker threads can set it. The
        /// knob x is progress * (Width - knob.Width - 1) / Maximum; for example, 50 of 100 on a
        /// 580-wide bar with a 136-wide knob gives 221.
        /// </summary>
        private class LoadingBar : Control {

            private int progress;
            public int Progress {
                get => progress;
                set {
                    if (progress != value) {
                        progress = value;
                        Invoke(new Action(() => {
                            knob.Location = new Point(knobX = progress * (Width - knob.Width - 1) / Maximum, 0);
                            Invalidate();
                        }));
                    }
                }
            }
            public int Maximum = 100;
            private int knobX;

            public Control knob;
            public LoadingBar() {
                SetStyle(ControlStyles.SupportsTransparentBackColor, true);
                BackColor = Color.Transparent;
                DoubleBuffered = true;
            }

            /// <summary>
            /// Draws the track from half the knob's width and fills it up to the knob's position.
            /// </summary>
            protected override void OnPaint(PaintEventArgs e) {
                if (knob == null)
                    return;
                e.Graphics.FillRectangle(Brushes.Black, knob.Width / 2, 30, Width - knob.Width - 1, Height - 51);
                e.Graphics.DrawRectangle(new Pen(ForeColor), knob.Width / 2, 30, Width - knob.Width - 1, Height - 51);
                e.Graphics.FillRectangle(new SolidBrush(ForeColor), knob.Width / 2, 30, knobX - 1, Height - 51);
            }
        }

        /// <summary>
        /// Opens the skin page in the default browser through the shell.
        /// </summary>
        private void buttonChangeSkin_Click(object sender, EventArgs e) {
            Process.Start("https://tlauncher.org/my/");
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every location set here is form-relative; the constructor's SetParent calls convert the
        /// nested ones afterwards.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            Color accent = Color.FromArgb(251, 154, 46);
            UsernameTextBox = new TextBox();
            PasswordTextBox = new TextBox();
            buttonLogin = new Button();
            buttonClose = new Button();
            buttonMinimize = new Button();
            buttonYT = new Button();
            buttonDC = new Button();
            buttonTG = new Button();
            buttonVK = new Button();
            buttonUsername = new Button();
            progressBar = new ProgressBar();
            labelOnline = new Label();
            buttonMaximize = new Button();
            pictureBoxBG = new PictureBox();
            pictureBoxHeader = new PictureBox();
            pictureBoxFooter = new PictureBox();
            buttonProfile = new Button();
            buttonServer = new Button();
            buttonSettings = new Button();
            buttonLogo = new Button();
            pictureBoxOnlineBG = new PictureBox();
            pictureBoxOnlineText = new PictureBox();
            pictureBoxLoginBG = new PictureBox();
            pictureBoxSkinBG = new SkinPrevirew();
            buttonCloseSkin = new Button();
            pictureBoxUsernameBG = new PictureBox();
            labelSkinUsername = new Label();
            buttonChangeSkin = new Button();
            pictureBoxChangeSkin = new PictureBox();
            pictureBoxSettingsBG = new PictureBox();
            pictureBoxRamUsage = new PictureBox();
            buttonCloseSettings = new Button();
            trackBarRam = new CustomTrackBar();
            labelUsername = new Label();
            pictureBoxLoading = new PictureBox();
            loadingBar = new LoadingBar();
            buttonPassword = new Button();
            labelPassword = new Label();
            ((ISupportInitialize)pictureBoxBG).BeginInit();
            ((ISupportInitialize)pictureBoxHeader).BeginInit();
            ((ISupportInitialize)pictureBoxFooter).BeginInit();
            ((ISupportInitialize)pictureBoxOnlineBG).BeginInit();
            ((ISupportInitialize)pictureBoxOnlineText).BeginInit();
            ((ISupportInitialize)pictureBoxLoginBG).BeginInit();
            ((ISupportInitialize)pictureBoxSkinBG).BeginInit();
            ((ISupportInitialize)pictureBoxUsernameBG).BeginInit();
            ((ISupportInitialize)pictureBoxChangeSkin).BeginInit();
            ((ISupportInitialize)pictureBoxSettingsBG).BeginInit();
            ((ISupportInitialize)pictureBoxRamUsage).BeginInit();
            ((ISupportInitialize)pictureBoxLoading).BeginInit();
            SuspendLayout();

            // UsernameTextBox
            UsernameTextBox.BorderStyle = BorderStyle.None;
            UsernameTextBox.Location = new Point(100, 100);
            UsernameTextBox.MaxLength = 16;
            UsernameTextBox.Name = "UsernameTextBox";
            UsernameTextBox.Size = new Size(230, 22);
            UsernameTextBox.TabIndex = 0;
            UsernameTextBox.TabStop = false;
            UsernameTextBox.TextChanged += UsernameTextBox_TextChanged;
            UsernameTextBox.LostFocus += UsernameTextBox_LostFocus;

            // PasswordTextBox
            PasswordTextBox.BorderStyle = BorderStyle.None;
            PasswordTextBox.Location = new Point(100, 100);
            PasswordTextBox.MaxLength = 16;
            PasswordTextBox.Name = "PasswordTextBox";
            PasswordTextBox.Size = new Size(230, 22);
            PasswordTextBox.TabIndex = 0;
            PasswordTextBox.TabStop = false;
            PasswordTextBox.TextChanged += PasswordTextBox_TextChanged;
            PasswordTextBox.LostFocus += PasswordTextBox_LostFocus;

            // buttonLogin
            buttonLogin.Anchor = AnchorStyles.Bottom;
            buttonLogin.BackColor = Color.Transparent;
            buttonLogin.BackgroundImage = Resources.login;
            buttonLogin.Cursor = Cursors.Hand;
            buttonLogin.FlatAppearance.BorderSize = 0;
            buttonLogin.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonLogin.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonLogin.FlatStyle = FlatStyle.Flat;
            buttonLogin.Image = Resources.loginText;
            buttonLogin.ImageAlign = ContentAlignment.TopLeft;
            buttonLogin.Location = new Point(209, 301);
            buttonLogin.Name = "buttonLogin";
            buttonLogin.Padding = new Padding(6, 0, 0, 0);
            buttonLogin.Size = new Size(162, 62);
            buttonLogin.TabIndex = 1;
            buttonLogin.UseVisualStyleBackColor = false;
            buttonLogin.Click += buttonLogin_Click;

            // buttonClose
            buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonClose.BackColor = Color.Transparent;
            buttonClose.BackgroundImage = Resources.close;
            buttonClose.BackgroundImageLayout = ImageLayout.None;
            buttonClose.Cursor = Cursors.Hand;
            buttonClose.FlatAppearance.BorderSize = 0;
            buttonClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonClose.FlatStyle = FlatStyle.Flat;
            buttonClose.Location = new Point(547, 5);
            buttonClose.Name = "buttonClose";
            buttonClose.Size = new Size(25, 25);
            buttonClose.TabIndex = 4;
            buttonClose.UseVisualStyleBackColor = false;
            buttonClose.Click += buttonClose_Click;

            // buttonMinimize
            buttonMinimize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMinimize.BackColor = Color.Transparent;
            buttonMinimize.BackgroundImage = Resources.minimize;
            buttonMinimize.BackgroundImageLayout = ImageLayout.None;
            buttonMinimize.Cursor = Cursors.Hand;
            buttonMinimize.FlatAppearance.BorderSize = 0;
            buttonMinimize.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonMinimize.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonMinimize.FlatStyle = FlatStyle.Flat;
            buttonMinimize.Location = new Point(497, 5);
            buttonMinimize.Name = "buttonMinimize";
            buttonMinimize.Size = new Size(25, 25);
            buttonMinimize.TabIndex = 5;
            buttonMinimize.UseVisualStyleBackColor = false;
            buttonMinimize.Click += minimize_Click;

            // buttonYT
            buttonYT.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonYT.BackColor = Color.Transparent;
            buttonYT.BackgroundImage = Resources.YT;
            buttonYT.BackgroundImageLayout = ImageLayout.None;
            buttonYT.Cursor = Cursors.Hand;
            buttonYT.FlatAppearance.BorderSize = 0;
            buttonYT.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonYT.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonYT.FlatStyle = FlatStyle.Flat;
            buttonYT.Location = new Point(476, 338);
            buttonYT.Name = "buttonYT";
            buttonYT.Size = new Size(24, 17);
            buttonYT.TabIndex = 6;
            buttonYT.UseVisualStyleBackColor = false;
            buttonYT.Click += buttonYT_Click;

            // buttonDC
            buttonDC.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonDC.BackColor = Color.Transparent;
            buttonDC.BackgroundImage = Resources.DC;
            buttonDC.BackgroundImageLayout = ImageLayout.None;
            buttonDC.Cursor = Cursors.Hand;
            buttonDC.FlatAppearance.BorderSize = 0;
            buttonDC.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonDC.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonDC.FlatStyle = FlatStyle.Flat;
            buttonDC.Location = new Point(542, 340);
            buttonDC.Name = "buttonDC";
            buttonDC.Size = new Size(22, 14);
            buttonDC.TabIndex = 6;
            buttonDC.UseVisualStyleBackColor = false;
            buttonDC.Click += buttonDC_Click;

            // buttonTG
            buttonTG.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonTG.BackColor = Color.Transparent;
            buttonTG.BackgroundImage = Resources.TG;
            buttonTG.BackgroundImageLayout = ImageLayout.None;
            buttonTG.Cursor = Cursors.Hand;
            buttonTG.FlatAppearance.BorderSize = 0;
            buttonTG.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonTG.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonTG.FlatStyle = FlatStyle.Flat;
            buttonTG.Location = new Point(500, 339);
            buttonTG.Name = "buttonTG";
            buttonTG.Size = new Size(16, 16);
            buttonTG.TabIndex = 6;
            buttonTG.UseVisualStyleBackColor = false;
            buttonTG.Click += buttonTG_Click;

            // buttonVK
            buttonVK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonVK.BackColor = Color.Transparent;
            buttonVK.BackgroundImage = Resources.VK;
            buttonVK.BackgroundImageLayout = ImageLayout.None;
            buttonVK.Cursor = Cursors.Hand;
            buttonVK.FlatAppearance.BorderSize = 0;
            buttonVK.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonVK.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonVK.FlatStyle = FlatStyle.Flat;
            buttonVK.Location = new Point(519, 341);
            buttonVK.Name = "buttonVK";
            buttonVK.Size = new Size(20, 11);
            buttonVK.TabIndex = 6;
            buttonVK.UseVisualStyleBackColor = false;
            buttonVK.Click += buttonVK_Click;

            // buttonUsername
            buttonUsername.BackColor = Color.Transparent;
            buttonUsername.BackgroundImage = Resources.roundedRect;
            buttonUsername.Cursor = Cursors.Hand;
            buttonUsername.FlatAppearance.BorderSize = 0;
            buttonUsername.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonUsername.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonUsername.FlatStyle = FlatStyle.Flat;
            buttonUsername.Font = new Font("Impact", 8.142858f, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonUsername.ForeColor = accent;
            buttonUsername.Location = new Point(237, 187);
            buttonUsername.Name = "buttonUsername";
            buttonUsername.Size = new Size(106, 19);
            buttonUsername.TabIndex = 9;
            buttonUsername.TextAlign = ContentAlignment.MiddleLeft;
            buttonUsername.UseMnemonic = false;
            buttonUsername.UseVisualStyleBackColor = false;
            buttonUsername.Click += buttonUsername_Click;

            // progressBar
            progressBar.BackColor = Color.Transparent;
            progressBar.ForeColor = accent;
            progressBar.Location = new Point(213, 111);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(158, 3);
            progressBar.TabIndex = 11;
            progressBar.Value = 0;

            // labelOnline
            labelOnline.BackColor = Color.Transparent;
            labelOnline.Font = new Font("Impact", 14.14286f, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelOnline.ForeColor = accent;
            labelOnline.Location = new Point(191, 117);
            labelOnline.Name = "labelOnline";
            labelOnline.Size = new Size(199, 29);
            labelOnline.TabIndex = 12;
            labelOnline.Text = "0 / 50";
            labelOnline.TextAlign = ContentAlignment.TopCenter;

            // buttonMaximize
            buttonMaximize.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonMaximize.BackColor = Color.Transparent;
            buttonMaximize.BackgroundImage = Resources.maximize;
            buttonMaximize.BackgroundImageLayout = ImageLayout.None;
            buttonMaximize.Cursor = Cursors.Hand;
            buttonMaximize.FlatAppearance.BorderSize = 0;
            buttonMaximize.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonMaximize.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonMaximize.FlatStyle = FlatStyle.Flat;
            buttonMaximize.Location = new Point(522, 5);
            buttonMaximize.Name = "buttonMaximize";
            buttonMaximize.Size = new Size(25, 25);
            buttonMaximize.TabIndex = 13;
            buttonMaximize.UseVisualStyleBackColor = false;
            buttonMaximize.Click += buttonMaximize_Click;

            // pictureBoxBG
            pictureBoxBG.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBoxBG.Image = Resources.foreBg;
            pictureBoxBG.Location = new Point(1, 45);
            pictureBoxBG.Margin = new Padding(0);
            pictureBoxBG.Name = "pictureBoxBG";
            pictureBoxBG.Size = new Size(575, 290);
            pictureBoxBG.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxBG.TabIndex = 14;
            pictureBoxBG.TabStop = false;

            // pictureBoxHeader
            pictureBoxHeader.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pictureBoxHeader.Image = Resources.header;
            pictureBoxHeader.Location = new Point(0, 0);
            pictureBoxHeader.Margin = new Padding(0);
            pictureBoxHeader.Name = "pictureBoxHeader";
            pictureBoxHeader.Size = new Size(580, 44);
            pictureBoxHeader.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxHeader.TabIndex = 15;
            pictureBoxHeader.TabStop = false;
            pictureBoxHeader.MouseDown += Header_MouseDown;
            pictureBoxHeader.MouseMove += Header_MouseMove;
            pictureBoxHeader.MouseUp += Header_MouseUp;

            // pictureBoxFooter
            pictureBoxFooter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            pictureBoxFooter.Image = Resources.footer;
            pictureBoxFooter.Location = new Point(0, 332);
            pictureBoxFooter.Margin = new Padding(0);
            pictureBoxFooter.Name = "pictureBoxFooter";
            pictureBoxFooter.Size = new Size(580, 30);
            pictureBoxFooter.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBoxFooter.TabIndex = 16;
            pictureBoxFooter.TabStop = false;

            // buttonProfile
            buttonProfile.BackColor = Color.Transparent;
            buttonProfile.BackgroundImage = Resources.profile;
            buttonProfile.BackgroundImageLayout = ImageLayout.None;
            buttonProfile.Cursor = Cursors.Hand;
            buttonProfile.FlatAppearance.BorderSize = 0;
            buttonProfile.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonProfile.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonProfile.FlatStyle = FlatStyle.Flat;
            buttonProfile.Location = new Point(46, 7);
            buttonProfile.Name = "buttonProfile";
            buttonProfile.Size = new Size(104, 30);
            buttonProfile.TabIndex = 18;
            buttonProfile.UseVisualStyleBackColor = false;
            buttonProfile.Click += buttonProfile_Click;

            // buttonServer
            buttonServer.BackColor = Color.Transparent;
            buttonServer.BackgroundImage = Resources.server;
            buttonServer.BackgroundImageLayout = ImageLayout.None;
            buttonServer.Cursor = Cursors.Hand;
            buttonServer.FlatAppearance.BorderSize = 0;
            buttonServer.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonServer.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonServer.FlatStyle = FlatStyle.Flat;
            buttonServer.Location = new Point(150, 7);
            buttonServer.Name = "buttonServer";
            buttonServer.Size = new Size(98, 30);
            buttonServer.TabIndex = 19;
            buttonServer.UseVisualStyleBackColor = false;
            buttonServer.Click += buttonServer_Click;

            // buttonSettings
            buttonSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonSettings.BackColor = Color.Transparent;
            buttonSettings.BackgroundImage = Resources.gear;
            buttonSettings.BackgroundImageLayout = ImageLayout.None;
            buttonSettings.Cursor = Cursors.Hand;
            buttonSettings.FlatAppearance.BorderSize = 0;
            buttonSettings.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonSettings.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonSettings.FlatStyle = FlatStyle.Flat;
            buttonSettings.Location = new Point(463, 5);
            buttonSettings.Name = "buttonSettings";
            buttonSettings.Size = new Size(39, 25);
            buttonSettings.TabIndex = 20;
            buttonSettings.UseVisualStyleBackColor = false;
            buttonSettings.Click += buttonServer_Click;

            // buttonLogo
            buttonLogo.BackColor = Color.Transparent;
            buttonLogo.BackgroundImage = Resources.logo;
            buttonLogo.BackgroundImageLayout = ImageLayout.None;
            buttonLogo.Cursor = Cursors.Hand;
            buttonLogo.FlatAppearance.BorderSize = 0;
            buttonLogo.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonLogo.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonLogo.FlatStyle = FlatStyle.Flat;
            buttonLogo.Location = new Point(5, 1);
            buttonLogo.Name = "buttonLogo";
            buttonLogo.Size = new Size(41, 42);
            buttonLogo.TabIndex = 21;
            buttonLogo.UseVisualStyleBackColor = false;
            buttonLogo.Click += buttonLogo_Click;

            // pictureBoxOnlineBG
            pictureBoxOnlineBG.Anchor = AnchorStyles.Top;
            pictureBoxOnlineBG.BackgroundImage = Resources.onlineBg;
            pictureBoxOnlineBG.Location = new Point(189, 69);
            pictureBoxOnlineBG.Name = "pictureBoxOnlineBG";
            pictureBoxOnlineBG.Size = new Size(203, 77);
            pictureBoxOnlineBG.TabIndex = 22;
            pictureBoxOnlineBG.TabStop = false;

            // pictureBoxOnlineText
            pictureBoxOnlineText.BackColor = Color.Transparent;
            pictureBoxOnlineText.BackgroundImage = Resources.onlineText;
            pictureBoxOnlineText.Location = new Point(233, 74);
            pictureBoxOnlineText.Name = "pictureBoxOnlineText";
            pictureBoxOnlineText.Size = new Size(128, 26);
            pictureBoxOnlineText.TabIndex = 23;
            pictureBoxOnlineText.TabStop = false;

            // pictureBoxLoginBG
            pictureBoxLoginBG.Anchor = AnchorStyles.Top;
            pictureBoxLoginBG.BackgroundImage = Resources.loginBg;
            pictureBoxLoginBG.Location = new Point(190, 183);
            pictureBoxLoginBG.Name = "pictureBoxLoginBG";
            pictureBoxLoginBG.Size = new Size(199, 53);
            pictureBoxLoginBG.TabIndex = 24;
            pictureBoxLoginBG.TabStop = false;

            // pictureBoxSkinBG
            pictureBoxSkinBG.Anchor = AnchorStyles.Top;
            pictureBoxSkinBG.BackgroundImage = Resources.skinBG;
            pictureBoxSkinBG.Location = new Point(202, 70);
            pictureBoxSkinBG.Name = "pictureBoxSkinBG";
            pictureBoxSkinBG.Size = new Size(175, 222);
            pictureBoxSkinBG.TabIndex = 25;
            pictureBoxSkinBG.TabStop = false;

            // buttonCloseSkin
            buttonCloseSkin.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCloseSkin.BackColor = Color.Transparent;
            buttonCloseSkin.BackgroundImage = Resources.smallClose;
            buttonCloseSkin.BackgroundImageLayout = ImageLayout.None;
            buttonCloseSkin.Cursor = Cursors.Hand;
            buttonCloseSkin.FlatAppearance.BorderSize = 0;
            buttonCloseSkin.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonCloseSkin.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonCloseSkin.FlatStyle = FlatStyle.Flat;
            buttonCloseSkin.Location = new Point(350, 74);
            buttonCloseSkin.Name = "buttonCloseSkin";
            buttonCloseSkin.Size = new Size(22, 20);
            buttonCloseSkin.TabIndex = 26;
            buttonCloseSkin.UseVisualStyleBackColor = false;
            buttonCloseSkin.Click += buttonLogo_Click;

            // pictureBoxUsernameBG
            pictureBoxUsernameBG.BackgroundImage = Resources.roundedRect;
            pictureBoxUsernameBG.Location = new Point(236, 75);
            pictureBoxUsernameBG.Name = "pictureBoxUsernameBG";
            pictureBoxUsernameBG.Size = new Size(106, 19);
            pictureBoxUsernameBG.TabIndex = 27;
            pictureBoxUsernameBG.TabStop = false;

            // labelSkinUsername
            labelSkinUsername.AutoSize = true;
            labelSkinUsername.BackColor = Color.Transparent;
            labelSkinUsername.Font = new Font("Impact", 8.142858f, FontStyle.Regular, GraphicsUnit.Point, 204);
            labelSkinUsername.ForeColor = accent;
            labelSkinUsername.Location = new Point(241, 76);
            labelSkinUsername.Name = "labelSkinUsername";
            labelSkinUsername.Size = new Size(63, 25);
            labelSkinUsername.TabIndex = 28;
            labelSkinUsername.Text = "Логин";

            // buttonChangeSkin
            buttonChangeSkin.BackColor = Color.Transparent;
            buttonChangeSkin.BackgroundImage = Resources.roundedRect;
            buttonChangeSkin.Cursor = Cursors.Hand;
            buttonChangeSkin.FlatAppearance.BorderSize = 0;
            buttonChangeSkin.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonChangeSkin.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonChangeSkin.FlatStyle = FlatStyle.Flat;
            buttonChangeSkin.Location = new Point(236, 267);
            buttonChangeSkin.Name = "buttonChangeSkin";
            buttonChangeSkin.Size = new Size(106, 19);
            buttonChangeSkin.TabIndex = 29;
            buttonChangeSkin.UseVisualStyleBackColor = false;
            buttonChangeSkin.Click += buttonChangeSkin_Click;

            // pictureBoxChangeSkin
            pictureBoxChangeSkin.BackColor = Color.Transparent;
            pictureBoxChangeSkin.BackgroundImage = Resources.changeSkin;
            pictureBoxChangeSkin.Enabled = false;
            pictureBoxChangeSkin.Location = new Point(228, 267);
            pictureBoxChangeSkin.Name = "pictureBoxChangeSkin";
            pictureBoxChangeSkin.Size = new Size(129, 38);
            pictureBoxChangeSkin.TabIndex = 30;
            pictureBoxChangeSkin.TabStop = false;

            // pictureBoxSettingsBG
            pictureBoxSettingsBG.Anchor = AnchorStyles.Top;
            pictureBoxSettingsBG.BackgroundImage = Resources.settingsBg;
            pictureBoxSettingsBG.Location = new Point(184, 56);
            pictureBoxSettingsBG.Name = "pictureBoxSettingsBG";
            pictureBoxSettingsBG.Size = new Size(191, 119);
            pictureBoxSettingsBG.TabIndex = 31;
            pictureBoxSettingsBG.TabStop = false;

            // pictureBoxRamUsage
            pictureBoxRamUsage.BackColor = Color.Transparent;
            pictureBoxRamUsage.BackgroundImage = (Image)resources.GetObject("pictureBoxRamUsage.BackgroundImage");
            pictureBoxRamUsage.Location = new Point(222, 103);
            pictureBoxRamUsage.Name = "pictureBoxRamUsage";
            pictureBoxRamUsage.Size = new Size(116, 38);
            pictureBoxRamUsage.TabIndex = 33;
            pictureBoxRamUsage.TabStop = false;

            // buttonCloseSettings
            buttonCloseSettings.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            buttonCloseSettings.BackColor = Color.Transparent;
            buttonCloseSettings.BackgroundImage = Resources.smallClose;
            buttonCloseSettings.BackgroundImageLayout = ImageLayout.None;
            buttonCloseSettings.Cursor = Cursors.Hand;
            buttonCloseSettings.FlatAppearance.BorderSize = 0;
            buttonCloseSettings.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonCloseSettings.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonCloseSettings.FlatStyle = FlatStyle.Flat;
            buttonCloseSettings.Location = new Point(348, 61);
            buttonCloseSettings.Name = "buttonCloseSettings";
            buttonCloseSettings.Size = new Size(22, 20);
            buttonCloseSettings.TabIndex = 34;
            buttonCloseSettings.UseVisualStyleBackColor = false;
            buttonCloseSettings.Click += buttonLogo_Click;

            // trackBarRam
            trackBarRam.BackColor = Color.Transparent;
            trackBarRam.ForeColor = accent;
            trackBarRam.Location = new Point(202, 144);
            trackBarRam.Name = "trackBarRam";
            trackBarRam.Size = new Size(166, 11);
            trackBarRam.TabIndex = 35;
            trackBarRam.Value = 1;

            // labelUsername
            labelUsername.AutoSize = true;
            labelUsername.BackColor = Color.Transparent;
            labelUsername.Font = new Font("Impact", 10f);
            labelUsername.ForeColor = accent;
            labelUsername.Location = new Point(240, 187);
            labelUsername.Name = "labelUsername";
            labelUsername.Size = new Size(73, 29);
            labelUsername.TabIndex = 37;
            labelUsername.Text = "Логин";
            labelUsername.Click += buttonUsername_Click;

            // pictureBoxLoading
            pictureBoxLoading.BackColor = Color.Transparent;
            pictureBoxLoading.Image = Resources.loading;
            pictureBoxLoading.Location = new Point(0, 212);
            pictureBoxLoading.Name = "pictureBoxLoading";
            pictureBoxLoading.Size = new Size(136, 87);
            pictureBoxLoading.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBoxLoading.TabIndex = 38;
            pictureBoxLoading.TabStop = false;

            // loadingBar
            loadingBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            loadingBar.BackColor = Color.Transparent;
            loadingBar.ForeColor = accent;
            loadingBar.Location = new Point(0, 212);
            loadingBar.Name = "loadingBar";
            loadingBar.Progress = 0;
            loadingBar.Size = new Size(580, 87);
            loadingBar.TabIndex = 39;
            loadingBar.TabStop = false;
            loadingBar.Visible = false;

            // buttonPassword
            buttonPassword.BackColor = Color.Transparent;
            buttonPassword.BackgroundImage = Resources.roundedRect;
            buttonPassword.Cursor = Cursors.Hand;
            buttonPassword.FlatAppearance.BorderSize = 0;
            buttonPassword.FlatAppearance.MouseDownBackColor = Color.Transparent;
            buttonPassword.FlatAppearance.MouseOverBackColor = Color.Transparent;
            buttonPassword.FlatStyle = FlatStyle.Flat;
            buttonPassword.Font = new Font("Impact", 8.142858f, FontStyle.Regular, GraphicsUnit.Point, 204);
            buttonPassword.ForeColor = accent;
            buttonPassword.Location = new Point(237, 213);
            buttonPassword.Name = "buttonPassword";
            buttonPassword.Size = new Size(106, 19);
            buttonPassword.TabIndex = 41;
            buttonPassword.TextAlign = ContentAlignment.MiddleLeft;
            buttonPassword.UseMnemonic = false;
            buttonPassword.UseVisualStyleBackColor = false;
            buttonPassword.Click += buttonPassword_Click;

            // labelPassword
            labelPassword.AutoSize = true;
            labelPassword.BackColor = Color.Transparent;
            labelPassword.Font = new Font("Impact", 10f);
            labelPassword.ForeColor = accent;
            labelPassword.Location = new Point(240, 213);
            labelPassword.Name = "labelPassword";
            labelPassword.Size = new Size(88, 29);
            labelPassword.TabIndex = 42;
            labelPassword.Text = "Пароль";
            labelPassword.Click += buttonPassword_Click;

            // MainForm
            AutoScaleMode = AutoScaleMode.None;
            BackColor = Color.Black;
            BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
            ClientSize = new Size(580, 362);
            Controls.Add(labelPassword);
            Controls.Add(buttonPassword);
            Controls.Add(loadingBar);
            Controls.Add(pictureBoxLoading);
            Controls.Add(labelUsername);
            Controls.Add(trackBarRam);
            Controls.Add(buttonCloseSettings);
            Controls.Add(pictureBoxRamUsage);
            Controls.Add(pictureBoxSettingsBG);
            Controls.Add(pictureBoxChangeSkin);
            Controls.Add(buttonChangeSkin);
            Controls.Add(labelSkinUsername);
            Controls.Add(pictureBoxUsernameBG);
            Controls.Add(buttonCloseSkin);
            Controls.Add(buttonUsername);
            Controls.Add(pictureBoxLoginBG);
            Controls.Add(pictureBoxOnlineText);
            Controls.Add(buttonLogo);
            Controls.Add(buttonMinimize);
            Controls.Add(buttonSettings);
            Controls.Add(buttonServer);
            Controls.Add(buttonProfile);
            Controls.Add(buttonMaximize);
            Controls.Add(labelOnline);
            Controls.Add(progressBar);
            Controls.Add(buttonVK);
            Controls.Add(buttonTG);
            Controls.Add(buttonDC);
            Controls.Add(buttonYT);
            Controls.Add(buttonClose);
            Controls.Add(buttonLogin);
            Controls.Add(pictureBoxHeader);
            Controls.Add(pictureBoxFooter);
            Controls.Add(pictureBoxOnlineBG);
            Controls.Add(pictureBoxSkinBG);
            Controls.Add(pictureBoxBG);
            Controls.Add(UsernameTextBox);
            Controls.Add(PasswordTextBox);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MainForm";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ValneRia";
            ((ISupportInitialize)pictureBoxBG).EndInit();
            ((ISupportInitialize)pictureBoxHeader).EndInit();
            ((ISupportInitialize)pictureBoxFooter).EndInit();
            ((ISupportInitialize)pictureBoxOnlineBG).EndInit();
            ((ISupportInitialize)pictureBoxOnlineText).EndInit();
            ((ISupportInitialize)pictureBoxLoginBG).EndInit();
            ((ISupportInitialize)pictureBoxSkinBG).EndInit();
            ((ISupportInitialize)pictureBoxUsernameBG).EndInit();
            ((ISupportInitialize)pictureBoxChangeSkin).EndInit();
            ((ISupportInitialize)pictureBoxSettingsBG).EndInit();
            ((ISupportInitialize)pictureBoxRamUsage).EndInit();
            ((ISupportInitialize)pictureBoxLoading).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
