// Stand-in for the game (a Java program): shipped in the site stand-in's jre/bin as javaw.exe and java.exe,
// it writes its name and the arguments it got to game.args in its working folder and exits.
using System;
using System.IO;
using System.Linq;

namespace Stubs {
    static class Game {

        static void Main(String[] args) {
            File.WriteAllLines("game.args", new String[] { Path.GetFileName(Environment.GetCommandLineArgs()[0]) }.Concat(args));
        }
    }
}
