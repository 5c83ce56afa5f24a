/*
 * Starts the app: it deletes a leftover old executable, then opens the main form if a saved login
 * exists, or the installer if not.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ValneRia
{
    internal static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // Remove a leftover old executable if present
            if (File.Exists("ValneRia.exe.old"))
            {
                // Errors are ignored, so a locked or undeletable file never blocks startup.
                try { File.Delete("ValneRia.exe.old"); } catch { }
            }

            if (File.Exists("lastlogin"))
            {
                string[] lines = File.ReadAllLines("lastlogin");

                string username = null;
                string uuid = null;
                int ram = 0;

                if (lines.Length >= 1)
                    username = lines[0];

                // With two lines, an integer second line is the RAM value, otherwise it is the
                // uuid: "Steve" and "2048" give ram 2048 and no uuid.
                if (lines.Length == 2)
                {
                    if (!int.TryParse(lines[1], out ram))
                    {
                        uuid = lines[1];
                    }
                }
                else if (lines.Length == 3)
                {
                    uuid = lines[1];
                    // A failed parse sets ram to 0.
                    int.TryParse(lines[2], out ram);
                }

                // Only the first command-line argument is passed on, or null when there is none.
                Application.Run(new MainForm(username, uuid, ram, args.Length > 0 ? args[0] : null));
            }
            else
            {
                Application.Run(new InstallerForm());
            }
        }
    }
}
