/*
 * Runs the installed launcher as its own process with Run, passing a token or "debug", and checks
 * the result against the site's files folder. The tests cover the update of game files, the
 * replacement of the launcher's own executable, the debug start and the rewriting of the game's
 * key options. Installed writes lastlogin into a fresh folder so Main opens the launcher rather
 * than the installer. Each test ends the processes it started in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Xunit;
using static ValneRia.Tests.Launcher;

namespace ValneRia.Tests {

    [Collection("launcher")]
    public class UpdateTests {

        private readonly StandIns standIns;

        public UpdateTests(StandIns standIns) {
            this.standIns = standIns;
        }

        static String Installed(String lastlogin) {
            String folder = Folder();
            File.WriteAllText(Path.Combine(folder, "lastlogin"), lastlogin);
            return folder;
        }

        [Fact]
        public void Update_FetchesReplacesAndDeletesTheFiles_ThenStartsTheGame() {
            String folder = Installed("Steve\nuuid-1\n3\n");
            Directory.CreateDirectory(Path.Combine(folder, "mods"));
            Directory.CreateDirectory(Path.Combine(folder, "config"));
            // A file the server also has but that was changed here must be overwritten; a file in
            // mods that the server lacks must be deleted.
            File.WriteAllText(Path.Combine(folder, "config", "forge.cfg"), "changed here");
            File.WriteAllText(Path.Combine(folder, "mods", "extra.txt"), "not on the server");
            Process launcher = Run(folder, "token-5");
            try {
                WaitFor(() => Game(folder).EndsWith("--accessToken token-5"), 60);
                String files = Path.Combine(standIns.Site, "files");
                Assert.Equal(File.ReadAllText(Path.Combine(files, "config", "forge.cfg")), File.ReadAllText(Path.Combine(folder, "config", "forge.cfg")));
                Assert.Equal(File.ReadAllText(Path.Combine(files, "mods", "mods.txt")), File.ReadAllText(Path.Combine(folder, "mods", "mods.txt")));
                Assert.False(File.Exists(Path.Combine(folder, "mods", "extra.txt")));
                // assets and jre arrive as the zips the site builds from its assets and jre
                // folders.
                Assert.True(File.Exists(Path.Combine(folder, "assets", "indexes", "1.12.json")));
                Assert.True(File.Exists(Path.Combine(folder, "jre", "bin", "javaw.exe")));
                Assert.Equal(new String[] { "Steve", "uuid-1", "3" }, File.ReadAllLines(Path.Combine(folder, "lastlogin")));
                // RAM 3 in lastlogin becomes -Xmx3G, and the token from the command line ends the
                // arguments.
                Assert.Matches(@"^jre\\bin\\javaw.exe .* -Xmx3G .* --server 127.0.0.1 --port 25891 --username Steve --uuid uuid-1 --accessToken token-5$", Game(folder));
            } finally {
                launcher.Kill();
            }
        }

        [Fact]
        public void SelfUpdate_ReplacesTheExe_AndTheNewOneGoesOnWithTheToken() {
            String folder = Installed("Steve\nuuid-1\n3\n");
            String served = Path.Combine(standIns.Site, "files", "ValneRia.exe");
            // The files folder is shared by all tests, so the served build is written back in
            // finally.
            byte[] build = File.ReadAllBytes(served);
            // a new build on the server: the same program with one byte more
            File.WriteAllBytes(served, build.Concat(new byte[] { 0 }).ToArray());
            try {
                Process launcher = Run(folder, "token-6");
                WaitFor(() => Game(folder).EndsWith("--accessToken token-6"), 90);
                // The first process ends after handing over to the new executable, which removes
                // the .old copy at its start.
                Assert.True(launcher.WaitForExit(10000));
                Assert.Equal(File.ReadAllBytes(served), File.ReadAllBytes(Path.Combine(folder, "ValneRia.exe")));
                Assert.False(File.Exists(Path.Combine(folder, "ValneRia.exe.old")));
            } finally {
                File.WriteAllBytes(served, build);
                Kill("token-6");
            }
        }

        [Fact]
        public void Debug_StartsJavaWithTheSavedLogin_AndTheLauncherEndsAfterTheGame() {
            String folder = Installed("Steve\nuuid-1\n3\n");
            // A working jre is copied so java really runs and the launcher can wait for the game
            // to end.
            CopyFolder(Path.Combine(standIns.Site, "jre"), Path.Combine(folder, "jre"));
            Process launcher = Run(folder, "debug");
            try {
                Assert.True(launcher.WaitForExit(60000));
                Assert.Equal(0, launcher.ExitCode);
                // A debug start uses java.exe rather than javaw.exe, adds -Xdebug and passes the
                // literal token null.
                Assert.Matches(@"^jre\\bin\\java.exe .* -Xdebug .* -Xmx3G .* --username Steve --uuid uuid-1 --accessToken null$", Game(folder));
                Assert.True(File.Exists(Path.Combine(folder, "options.txt")));
            } finally {
                if (!launcher.HasExited)
                    launcher.Kill();
            }
        }

        /// <summary>
        /// The cases show the rule. A missing options.txt is written with three keys at 0. A key
        /// bound to the same code as key_key.sendpokemon is set to 0: sort at 19 beside sendpokemon
        /// 19, or showRecipe at 45 beside 45. Keys with other codes are kept. A file without
        /// key_key.sendpokemon frees accept at 19 and gets sendpokemon:19 appended after a blank
        /// line.
        /// </summary>
        [Theory]
        [InlineData(null, "key_invtweaks.key.sort:0\nkey_key.oxygen_core.accept:0\nkey_key.jei.showRecipe:0\n")]
        [InlineData("key_key.sendpokemon:19\nkey_invtweaks.key.sort:19\nkey_key.jei.showRecipe:20\n", "key_key.sendpokemon:19\nkey_invtweaks.key.sort:0\nkey_key.jei.showRecipe:20\n")]
        [InlineData("key_key.sendpokemon:45\nkey_key.jei.showRecipe:45\nkey_key.oxygen_core.accept:19\n", "key_key.sendpokemon:45\nkey_key.jei.showRecipe:0\nkey_key.oxygen_core.accept:19\n")]
        [InlineData("key_key.oxygen_core.accept:19\n", "key_key.oxygen_core.accept:0\n\nkey_key.sendpokemon:19\n")]
        public void Options_FreeTheKeyOfSendPokemon(String options, String expected) {
            Environment.CurrentDirectory = Folder();
            if (options != null)
                File.WriteAllText("options.txt", options);
            // No constructor runs, so no window or controls are made. SuppressFinalize keeps the
            // finalizer off this half-built object.
            object form = FormatterServices.GetUninitializedObject(typeof(MainForm));
            GC.SuppressFinalize(form);
            Call(form, "CheckMCOptions");
            Assert.Equal(expected, File.ReadAllText("options.txt"));
        }
    }
}
