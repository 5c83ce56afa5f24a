// Stand-in for the game's server: answers the legacy server-list ping (0xFE 0x01) on 127.0.0.1
// with its own online count and maximum. Usage: GameServer.exe <port> <online> <max>
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace Stubs {
    static class GameServer {

        static void Main(String[] args) {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Game server stand-in on 127.0.0.1:" + args[0]);
            String status = String.Join("\0", "§1", "340", "1.12.2", "ValneRia", args[1], args[2]);
            while (true) {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream()) {
                    if (stream.ReadByte() != 0xFE || stream.ReadByte() != 0x01)
                        continue;
                    byte[] text = Encoding.BigEndianUnicode.GetBytes(status);
                    stream.Write(new byte[] { 0xFF, (byte)(status.Length >> 8), (byte)status.Length }, 0, 3);
                    stream.Write(text, 0, text.Length);
                }
            }
        }
    }
}
