/*
 * Checks the windows themselves. The installer runs as a separate mono process, and Install is
 * clicked with the real mouse. The other tests cover the RAM slider in the settings, and the main
 * form's title buttons, panels, header drag and close. Controls and private handlers are reached
 * by name through Get and Call, and opened forms are closed in finally.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;
using static ValneRia.Tests.Launcher;

namespace ValneRia.Tests {

    [Collection("launcher")]
    public class WindowTests {

        [Fact]
        public void Installer_InstallsTheLauncher_MakesAShortcut_AndStartsIt() {
            String folder = Folder(), home = Folder();
            File.Copy(Path.Combine(Bin, "stubs", "WshShell.dll"), Path.Combine(folder, "WshShell.dll"));
            File.Copy(Path.Combine(Bin, "ValneRia.exe"), Path.Combine(folder, "ValneRia.exe"));
            // The test's own config goes along as ValneRia.exe.config, which the installer copies
            // when it exists.
            File.Copy(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, Path.Combine(folder, "ValneRia.exe.config"));
            ProcessStartInfo start = new ProcessStartInfo("mono", "ValneRia.exe") { WorkingDirectory = folder, UseShellExecute = false };
            // A fresh HOME keeps the install inside the test folder: the asserts below find
            // application data under home/.config and the desktop under home/Desktop.
            start.EnvironmentVariables["HOME"] = home;
            Process installer = Process.Start(start);
            String installed = Path.Combine(home, ".config", "ValneRia");
            try {
                // a click on Install, as a user would, in the installer's window once that is up (it is made twice at its start)
                Process.Start(new ProcessStartInfo("xdotool", "search --sync --onlyvisible --name ^ValneRia$ sleep 3 search --onlyvisible --name ^ValneRia$ mousemove --window %1 210 75 click 1") { UseShellExecute = false }).WaitForExit();
                // The Launcher logs folder appearing shows that the installed copy has started.
                WaitFor(() => Directory.Exists(Path.Combine(installed, "Launcher logs")), 30);

                Assert.Equal(File.ReadAllBytes(Path.Combine(Bin, "ValneRia.exe")), File.ReadAllBytes(Path.Combine(installed, "ValneRia.exe")));
                Assert.Equal("", File.ReadAllText(Path.Combine(installed, "lastlogin")));
                Assert.Equal(new String[] { "TargetPath=" + Path.Combine(installed, "ValneRia.exe"), "WorkingDirectory=" + installed },
                    File.ReadAllLines(Path.Combine(home, "Desktop", "ValneRia.lnk")));
                Assert.True(installer.WaitForExit(10000));
            } finally {
                Kill(installed);
            }
        }

        [Fact]
        public void Settings_ShowTheRamSlider_WhoseValueIsTheRam() {
            MainForm form = Open(Folder(), "Steve");
            try {
                MainForm.CustomTrackBar slider = Get<MainForm.CustomTrackBar>(form, "trackBarRam");
                // Shifting by 30 gives whole gigabytes: 8589934592 bytes give 8.
                int maximum = (int)(new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory >> 30);
                Assert.Equal(maximum, slider.Maximum);
                foreach (String button in new String[] { "buttonSettings", "buttonServer" }) {
                    // Each button is tried from the login panel, reached again through the logo.
                    Get<Button>(form, "buttonLogo").PerformClick();
                    Get<Button>(form, button).PerformClick();
                    Assert.True(Get<PictureBox>(form, "pictureBoxSettingsBG").Visible);
                    Assert.True(slider.Visible);
                    Assert.False(Get<PictureBox>(form, "pictureBoxLoginBG").Visible);
                }

                // For a slider 209 wide and a maximum of 8, this is 2*200/8 = 50. The press lands
                // 4 pixels past that point, and the drag to Width-9 must leave RAM at the maximum.
                int knob = 2 * (slider.Width - 9) / maximum;
                Call(slider, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, knob + 4, 5, 0));
                Call(slider, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, slider.Width - 9, 5, 0));
                Call(slider, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, slider.Width - 9, 5, 0));
                Assert.Equal(maximum, form.RAM);
            } finally {
                Close(form);
            }
        }

        [Fact]
        public void Window_TitleButtonsTabsAndHeaderDrag() {
            // the window manager, not the launcher, carries out a shown window's state: these are checked before it is shown
            MainForm form = new MainForm("Steve", "uuid-1", 2, null);
            Call(form, "buttonMaximize_Click", null, null);
            Assert.Equal(FormWindowState.Maximized, form.WindowState);
            Call(form, "buttonMaximize_Click", null, null);
            Assert.Equal(FormWindowState.Normal, form.WindowState);
            Call(form, "minimize_Click", null, null);
            Assert.Equal(FormWindowState.Minimized, form.WindowState);
            form.Dispose();

            form = Open(Folder(), "Steve");
            try {
                PictureBox skin = Get<PictureBox>(form, "pictureBoxSkinBG"), login = Get<PictureBox>(form, "pictureBoxLoginBG"), settings = Get<PictureBox>(form, "pictureBoxSettingsBG");
                // Both close buttons must bring back the login panel.
                foreach (String close in new String[] { "buttonLogo", "buttonCloseSkin" }) {
                    Get<Button>(form, "buttonProfile").PerformClick();
                    Assert.True(skin.Visible);
                    Assert.False(login.Visible || settings.Visible);
                    Get<Button>(form, close).PerformClick();
                    Assert.True(login.Visible);
                    Assert.False(skin.Visible || settings.Visible);
                }
                Get<Button>(form, "buttonServer").PerformClick();
                Get<Button>(form, "buttonCloseSettings").PerformClick();
                Assert.True(login.Visible);
                Assert.False(settings.Visible);

                Point location = form.Location;
                // The press at (10,10) and the move to (30,25) shift the window by (20,15). The
                // later move with no button held must not move it further.
                Call(form, "Header_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Call(form, "Header_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, 30, 25, 0));
                Call(form, "Header_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 30, 25, 0));
                Call(form, "Header_MouseMove", null, new MouseEventArgs(MouseButtons.None, 0, 90, 90, 0));
                Assert.Equal(new Point(location.X + 20, location.Y + 15), form.Location);

                // closing the launcher ends a running game
                Process game = Process.Start("sleep", "60");
                // mcProcess is set by reflection to a long sleep, which buttonClose must end
                // within five seconds.
                typeof(MainForm).GetField("mcProcess", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, game);
                Get<Button>(form, "buttonClose").PerformClick();
                ReopenLog();
                Assert.True(game.WaitForExit(5000));
                Assert.True(form.IsDisposed);
            } finally {
                Close(form);
            }
        }
    }
}
