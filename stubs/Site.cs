// Stand-in for the launcher's site: its sign-in service (auth/authenticate), its profile service
// (profiles/minecraft and the skins) and its file service (Launcher/...), on 127.0.0.1.
// Usage: Site.exe <port> <folder>; the folder holds accounts.txt ("name password [slim]" a line),
// skins/<name>.png, files/ (served under Launcher/, with Launcher/hashes computed from it),
// and jre/ and assets/ (served zipped as Launcher/jre.zip and Launcher/assets.zip).
using System;
using System.IO;
using System.IO.Compression;
using System.Json;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Stubs {
    static class Site {

        static String folder;

        static void Main(String[] args) {
            folder = Path.GetFullPath(args[1]);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Site stand-in on 127.0.0.1:" + args[0] + " serving " + folder);
            while (true) {
                HttpListenerContext context = listener.GetContext();
                try {
                    Answer(context);
                } catch (Exception e) {
                    Console.WriteLine(e);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        static void Answer(HttpListenerContext context) {
            String path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).TrimStart('/');
            String body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Console.WriteLine(context.Request.HttpMethod + " " + path);
            if (path == "auth/authenticate") {
                JsonValue request = JsonValue.Parse(body);
                String[] account = FindAccount(request["username"]);
                if (account == null || account[1] != (String)request["password"]) {
                    context.Response.StatusCode = 403;
                    return;
                }
                JsonObject user = new JsonObject { { "id", Id(account[0]) } };
                Send(context, new JsonObject { { "accessToken", Guid.NewGuid().ToString("N") }, { "user", user } }.ToString());
            } else if (path == "profiles/minecraft") {
                JsonArray profiles = new JsonArray();
                foreach (JsonValue name in (JsonArray)JsonValue.Parse(body)) {
                    String[] account = FindAccount(name);
                    if (account != null)
                        profiles.Add(Profile(account, context.Request.Url.GetLeftPart(UriPartial.Authority)));
                }
                Send(context, profiles.ToString());
            } else if (path == "Launcher/hashes") {
                StringBuilder hashes = new StringBuilder();
                String files = Path.Combine(folder, "files");
                using (SHA256 sha = SHA256.Create())
                    foreach (String file in Directory.GetFiles(files, "*", SearchOption.AllDirectories))
                        using (FileStream stream = File.OpenRead(file))
                            hashes.Append(file.Substring(files.Length + 1) + "\n" + BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "") + "\n");
                Send(context, hashes.ToString());
            } else if (path == "Launcher/jre.zip" || path == "Launcher/assets.zip") {
                Send(context, Zip(Path.Combine(folder, Path.GetFileNameWithoutExtension(path))));
            } else if ((path.StartsWith("Launcher/") || path.StartsWith("skins/")) && File.Exists(Served(path))) {
                Send(context, File.ReadAllBytes(Served(path)));
            } else {
                context.Response.StatusCode = 404;
            }
        }

        /// <summary>The file behind a served path: Launcher/ serves files/, skins/ itself.</summary>
        static String Served(String path) {
            return path.StartsWith("Launcher/") ? Path.Combine(folder, "files", path.Substring(9)) : Path.Combine(folder, path);
        }

        static String[] FindAccount(String name) {
            return File.ReadAllLines(Path.Combine(folder, "accounts.txt"))
                .Select(line => line.Split(' ')).FirstOrDefault(account => account[0] == name);
        }

        static String Id(String name) {
            using (MD5 md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(name))).ToString("N");
        }

        static JsonObject Profile(String[] account, String site) {
            JsonObject textures = new JsonObject();
            if (File.Exists(Path.Combine(folder, "skins", account[0] + ".png"))) {
                JsonObject skin = new JsonObject { { "url", site + "/skins/" + account[0] + ".png" } };
                if (account.Length > 2 && account[2] == "slim")
                    skin.Add("metadata", new JsonObject { { "model", "slim" } });
                textures.Add("SKIN", skin);
            }
            String value = Convert.ToBase64String(Encoding.UTF8.GetBytes(new JsonObject { { "textures", textures } }.ToString()));
            JsonObject property = new JsonObject { { "name", "textures" }, { "value", value } };
            return new JsonObject { { "id", Id(account[0]) }, { "name", account[0] }, { "properties", new JsonArray(property) } };
        }

        static byte[] Zip(String directory) {
            using (MemoryStream stream = new MemoryStream()) {
                using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    foreach (String file in Directory.GetFiles(directory, "*", SearchOption.AllDirectories))
                        zip.CreateEntryFromFile(file, file.Substring(directory.Length + 1).Replace('\\', '/'));
                return stream.ToArray();
            }
        }

        static void Send(HttpListenerContext context, String text) {
            Send(context, Encoding.UTF8.GetBytes(text));
        }

        static void Send(HttpListenerContext context, byte[] data) {
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
        }
    }
}
