/*
 * A console tool over the library. With two arguments it writes a JAM archive, or a folder read as
 * one, out to the output folder. With one argument ending in .cpb or .gdb it loads a checkpoint or
 * model file and prints each checkpoint or the vertex and triangle counts. It exits with 0 when
 * the work is done and with 1 for a file that won't load or for arguments that match no case.
 */
using System;
using System.IO;

namespace LibLegoRacers.Example {
    static class Program {
        /*
         * Usage: LibLegoRacers.Example.exe <file.jam or folder> <output folder>
         *        LibLegoRacers.Example.exe <file.cpb>
         *        LibLegoRacers.Example.exe <file.gdb>
         */
        static int Main(string[] args) {
            if (args.Length == 2) {
                // A path that names an existing directory is read as a folder; any other path is
                // opened as an archive file.
                JAM jam = Directory.Exists(args[0]) ? JAM.FromDirectory(args[0]) : JAM.FromArchive(args[0]);
                jam.ExtractToDisk(args[1], true);
                return 0;
            }

            // Two arguments are handled above whatever their extensions. The extension test
            // ignores case, so "TRACK.CPB" matches too.
            if (args.Length == 1 && args[0].EndsWith(".cpb", StringComparison.OrdinalIgnoreCase)) {
                CPB cpb = new CPB();
                if (!cpb.LoadFromFile(args[0])) {
                    Console.WriteLine("Not a checkpoint file: " + args[0]);
                    return 1;
                }

                foreach (CPB.checkpoint checkpoint in cpb.Checkpoints)
                    Console.WriteLine(checkpoint.id + ": " + checkpoint.x + ", " + checkpoint.y + ", " + checkpoint.z);
                return 0;
            }

            if (args.Length == 1 && args[0].EndsWith(".gdb", StringComparison.OrdinalIgnoreCase)) {
                GDB gdb = new GDB();
                if (!gdb.LoadFromFile(args[0])) {
                    Console.WriteLine("Not a model file: " + args[0]);
                    return 1;
                }

                Console.WriteLine(gdb.Vertices.Length + " vertices, " + gdb.Triangles.Length + " triangles");
                return 0;
            }

            Console.WriteLine("Usage: LibLegoRacers.Example <file.jam or folder> <output folder> | <file.cpb> | <file.gdb>");
            return 1;
        }
    }
}
