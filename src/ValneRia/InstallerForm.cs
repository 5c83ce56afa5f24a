/*
 * Installs the launcher into a folder. The text box starts at ValneRia under the roaming
 * application-data folder, and the browse button can replace it with a folder picked in a dialog.
 * The install button copies the running executable, and its .config file when there is one, into
 * that folder as ValneRia.exe. It then writes an empty lastlogin file, puts a ValneRia.lnk
 * shortcut to the copy on the desktop through the WScript.Shell COM object, starts the copy and
 * closes this form. StartTests shows that an empty lastlogin makes Main open the launcher rather
 * than this installer.
 */
using IWshRuntimeLibrary;
using Microsoft.VisualBasic;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ValneRia {
    public class InstallerForm : Form {

        private TextBox textBoxFolder;
        private Button buttonBrowse;
        private Button buttonInstall;

        public InstallerForm() {
            InitializeComponent();
        }

        private void buttonBrowse_Click(object sender, EventArgs e) {
            // The dialog opens at the typed folder; on Cancel the text is left as it was.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog() { SelectedPath = textBoxFolder.Text }) {
                if (dialog.ShowDialog() == DialogResult.OK)
                    textBoxFolder.Text = dialog.SelectedPath;
            }
        }

        private void buttonInstall_Click(object sender, EventArgs e) {
            String folder = textBoxFolder.Text;
            // With an empty path nothing is created, copied or started.
            if (folder.Length == 0)
                return;
            Directory.CreateDirectory(folder);
            String exe = Path.Combine(folder, "ValneRia.exe");
            // Overwriting lets a second install over the same folder replace the earlier copy.
            File.Copy(Application.ExecutablePath, exe, true);
            // the addresses of the launcher live in its config
            if (File.Exists(Application.ExecutablePath + ".config"))
                File.Copy(Application.ExecutablePath + ".config", exe + ".config", true);
            File.WriteAllText(Path.Combine(folder, "lastlogin"), "");

            // CreateShortcut is called late-bound on the COM object and its result is cast to
            // IWshShortcut; Save writes the .lnk only at the end.
            IWshShortcut shortcut = (IWshShortcut)Interaction.CallByName(Interaction.CreateObject("WScript.Shell"), "CreateShortcut", CallType.Method,
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "ValneRia.lnk"));
            shortcut.TargetPath = exe;
            shortcut.WorkingDirectory = folder;
            shortcut.Save();

            Process.Start(new ProcessStartInfo(exe) { WorkingDirectory = folder });
            Close();
        }

        private void InitializeComponent() {
            Color accent = Color.FromArgb(251, 154, 46);
            textBoxFolder = new TextBox();
            buttonBrowse = new Button();
            buttonInstall = new Button();
            SuspendLayout();

            // textBoxFolder
            textBoxFolder.BackColor = Color.Black;
            textBoxFolder.ForeColor = accent;
            textBoxFolder.Location = new Point(20, 20);
            textBoxFolder.Name = "textBoxFolder";
            textBoxFolder.Size = new Size(330, 22);
            textBoxFolder.TabIndex = 0;
            textBoxFolder.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValneRia");

            // buttonBrowse
            buttonBrowse.FlatAppearance.BorderColor = accent;
            buttonBrowse.FlatStyle = FlatStyle.Flat;
            buttonBrowse.ForeColor = accent;
            buttonBrowse.Location = new Point(360, 19);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new Size(40, 24);
            buttonBrowse.TabIndex = 1;
            buttonBrowse.Text = "...";
            buttonBrowse.Click += buttonBrowse_Click;

            // buttonInstall
            buttonInstall.FlatAppearance.BorderColor = accent;
            buttonInstall.FlatStyle = FlatStyle.Flat;
            buttonInstall.Font = new Font("Impact", 10f);
            buttonInstall.ForeColor = accent;
            buttonInstall.Location = new Point(150, 60);
            buttonInstall.Name = "buttonInstall";
            buttonInstall.Size = new Size(120, 30);
            buttonInstall.TabIndex = 2;
            buttonInstall.Text = "Установить";
            buttonInstall.Click += buttonInstall_Click;

            // InstallerForm
            BackColor = Color.Black;
            ClientSize = new Size(420, 110);
            Controls.Add(textBoxFolder);
            Controls.Add(buttonBrowse);
            Controls.Add(buttonInstall);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "InstallerForm";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ValneRia";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
