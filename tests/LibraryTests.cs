/*
 * Builds small archives, checkpoint streams and model streams byte by byte, mostly with
 * BinaryFile's own writers. It then checks that JAM, CPB and GDB read them back, return false or
 * throw on malformed bytes, and extract trees to disk. Each fixture is written to a fresh random
 * temp path or kept in memory, so the tests share no files. Parallel test runs are disabled for
 * the whole assembly, so tests that swap process-wide state, such as Console.Out or held keys, run
 * one at a time.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using LibLegoRacers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests {
    public class LibraryTests {
        /// <summary>
        /// Only a name is made and nothing is created, so callers can use it as a file or as a new
        /// directory.
        /// </summary>
        private static string TempPath() {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        /// <summary>
        /// Names take a 12-byte field padded with NUL bytes; PadRight does not cut, so a longer
        /// name would overrun the field and shift every later offset.
        /// </summary>
        private static void Name(BinaryWriter w, string name) {
            w.Write(Encoding.ASCII.GetBytes(name.PadRight(12, '\0')));
        }

        // An LJAM archive: A.TXT ("hello") at the root, SUB/B.TXT ("world").
        private static string Archive(string magic = "LJAM") {
            MemoryStream s = new MemoryStream();
            BinaryWriter w = new BinaryWriter(s);
            // Offsets in this buffer are absolute: the 4-byte magic comes first, the root's file
            // table (count, name, offset 76, size 5) ends at 28, and its folder table (count,
            // name, offset 48) ends at 48, where SUB's table starts.
            w.Write(Encoding.ASCII.GetBytes(magic));
            w.Write(1); Name(w, "A.TXT"); w.Write(76); w.Write(5);
            w.Write(1); Name(w, "SUB"); w.Write(48);
            // SUB's file table runs from 48 to 72 and its folder count of 0 fills 72 to 76, so the
            // text starts at 76, with "world" at 76 + 5 = 81.
            w.Write(1); Name(w, "B.TXT"); w.Write(81); w.Write(5);
            w.Write(0);
            w.Write(Encoding.ASCII.GetBytes("helloworld"));
            string path = TempPath();
            File.WriteAllBytes(path, s.ToArray());
            return path;
        }

        // A CPB stream of two checkpoints, written with BinaryFile's writers.
        internal static MemoryStream Checkpoints() {
            MemoryStream s = new MemoryStream();
            // Block 39 holds a count of 2 between brackets and then, inside braces, two items,
            // each made of sub-blocks 40, 42 and 41 and a closing brace.
            s.WriteByte(39);
            s.WriteByte(BinaryFile.LEFT_BRACKET);
            BinaryFile.WriteInt32(s, 2, true);
            s.WriteByte(BinaryFile.RIGHT_BRACKET);
            s.WriteByte(BinaryFile.LEFT_MOUSTACHE);
            for (int i = 1; i <= 2; i++) {
                s.WriteByte(39);
                s.WriteByte(BinaryFile.LEFT_MOUSTACHE);
                s.WriteByte(40);
                // The four untagged floats 0, 1, 0, 5 end up as ny = 1 and f4 = 5, as the check on
                // the second checkpoint expects.
                BinaryFile.WriteArrayHeader(s, 4, BinaryFile.TYPE_FLOAT);
                foreach (float f in new float[] { 0, 1, 0, 5 })
                    BinaryFile.WriteFloat32(s, f, false);
                s.WriteByte(42);
                // For checkpoint i the position is (10i, 20i, -30i), so the second one is read
                // back as (20, 40, -60).
                BinaryFile.WriteFloat32(s, 10 * i, true);
                BinaryFile.WriteFloat32(s, 20 * i, true);
                BinaryFile.WriteFloat32(s, -30 * i, true);
                s.WriteByte(41);
                BinaryFile.WriteArrayHeader(s, 1, BinaryFile.TYPE_INT32);
                // The id is 100 + i, giving 102 for the second checkpoint.
                BinaryFile.WriteInt32(s, 100 + i, false);
                s.WriteByte(BinaryFile.RIGHT_MOUSTACHE);
            }
            s.WriteByte(BinaryFile.RIGHT_MOUSTACHE);
            // Rewound so a reader handed the stream starts at the first byte.
            s.Position = 0;
            return s;
        }

        /// <summary>
        /// Opens a block with its id, then a count written by WriteInt32 between brackets, then an
        /// opening brace that the caller must close.
        /// </summary>
        private static void BlockHeader(Stream s, byte id, int count) {
            s.WriteByte(id);
            s.WriteByte(BinaryFile.LEFT_BRACKET);
            BinaryFile.WriteInt32(s, count, true);
            s.WriteByte(BinaryFile.RIGHT_BRACKET);
            s.WriteByte(BinaryFile.LEFT_MOUSTACHE);
        }

        // A model: a material, two vertices with normals, one with a colour, a triangle, metadata and a scale.
        // Shortened, the vertices with normals are an array of a struct and the triangle is a struct instance.
        private static byte[] Model(bool shortened) {
            MemoryStream s = new MemoryStream();
            // Block ids in order are 0x27 for the material, 0x29 and 0x2A for vertices, 0x2D for
            // the triangle and 0x2E for metadata, followed by the scale after 0x33 with no closing
            // brace.
            BlockHeader(s, 0x27, 1);
            BinaryFile.WriteNullTerminatedString(s, "brick", true);
            s.WriteByte(BinaryFile.RIGHT_MOUSTACHE);
            BlockHeader(s, 0x29, 2);
            // Shortened, a struct 0x80 of eight floats is defined and the two vertices follow as
            // an array of it, so the floats below carry no per-value type bytes.
            if (shortened) {
                byte f = BinaryFile.TYPE_FLOAT;
                BinaryFile.WriteStructDef(s, 0x80, new[] { f, f, f, f, f, f, f, f });
                BinaryFile.WriteArrayHeader(s, 2, 0x80);
            }
            for (int i = 0; i < 2; i++)
                foreach (float f in new float[] { i, 2, 3, 0, 0, 0, 1, 0 })
                    BinaryFile.WriteFloat32(s, f, !shortened);
            s.WriteByte(BinaryFile.RIGHT_MOUSTACHE);
            BlockHeader(s, 0x2A, 1);
            // This vertex is placed at (7, 8, 9) and becomes the third vertex overall, after the
            // two from block 0x29.
            foreach (float f in new float[] { 7, 8, 9, 0, 0 })
                BinaryFile.WriteFloat32(s, f, true);
            s.Write(new byte[] { BinaryFile.TYPE_BYTE, 1, BinaryFile.TYPE_BYTE, 2, BinaryFile.TYPE_BYTE, 3, BinaryFile.TYPE_BYTE, 4 }, 0, 8);
            s.WriteByte(BinaryFile.RIGHT_MOUSTACHE);
            BlockHeader(s, 0x2D, 1);
            // Shortened, the indices 0, 1, 2 come as one instance of struct 0x81 with an Int16, a
            // byte and an Int32 field; otherwise they come as three tagged Int32 values.
            if (shortened) {
                BinaryFile.WriteStructDef(s, 0x81, new[] { BinaryFile.TYPE_INT16, BinaryFile.TYPE_BYTE, BinaryFile.TYPE_INT32 });
                s.WriteByte(0x81);
                BinaryFile.WriteInt16(s, 0, false);
                s.WriteByte(1);
                BinaryFile.WriteInt32(s, 2, false);
            } else
                for (int i = 0; i < 3; i++)
                    BinaryFile.WriteInt32(s, i, true);
            s.WriteByte(BinaryFile.RIGHT_MOUSTACHE);
            BlockHeader(s, 0x2E, 1);
            // Block 0x2E holds 0x30 with a nested 0x31 in braces; the second closing brace ends
            // the block itself.
            s.Write(new byte[] { 0x30, BinaryFile.LEFT_MOUSTACHE, 0x31, BinaryFile.RIGHT_MOUSTACHE, BinaryFile.RIGHT_MOUSTACHE }, 0, 5);
            s.WriteByte(0x33);
            BinaryFile.WriteFloat32(s, 1, true);
            return s.ToArray();
        }

        [Fact]
        public void ReadsModelInBothForms() {
            foreach (bool shortened in new[] { false, true }) {
                GDB gdb = new GDB();
                Assert.True(gdb.LoadFromStream(new MemoryStream(Model(shortened))));
                Assert.Equal(3, gdb.Vertices.Length);
                Assert.Equal(new float[] { 1, 2, 3, 0, 1, 0 }, new[] { gdb.Vertices[1].x, gdb.Vertices[1].y, gdb.Vertices[1].z, gdb.Vertices[1].nx, gdb.Vertices[1].ny, gdb.Vertices[1].nz });
                Assert.Equal(new float[] { 7, 8, 9, 0 }, new[] { gdb.Vertices[2].x, gdb.Vertices[2].y, gdb.Vertices[2].z, gdb.Vertices[2].ny });
                Assert.Equal(new[] { 0, 1, 2 }, new[] { gdb.Triangles[0].v1, gdb.Triangles[0].v2, gdb.Triangles[0].v3 });
            }
        }

        [Fact]
        public void ModelByteOutOfPlaceReturnsFalse() {
            byte[] unknownBlock = Model(false), notAFloat = Model(false);
            // 0x50 replaces the first block id, and Length - 5 is the type byte of the tagged
            // scale float, which is turned into Int32.
            unknownBlock[0] = 0x50;
            notAFloat[notAFloat.Length - 5] = BinaryFile.TYPE_INT32;
            Assert.False(new GDB().LoadFromStream(new MemoryStream(unknownBlock)));
            Assert.False(new GDB().LoadFromStream(new MemoryStream(notAFloat)));

            byte[] model = Model(false);
            // The stream is cut just before the first 'k', which the assertion message places
            // inside "brick", so the material string has no terminator. The load runs on a task
            // with a 10-second wait, so an endless read fails the test instead of hanging it.
            Task<bool> load = Task.Run(() => new GDB().LoadFromStream(new MemoryStream(model, 0, Array.IndexOf(model, (byte)'k'))));
            Assert.True(load.Wait(10000), "a model that ends inside a string never finished loading");
            Assert.False(load.Result);
        }

        [Fact]
        public void OpensArchiveAndFindsFolderAndFile() {
            JAM jam = JAM.FromArchive(Archive());

            // A.TXT is found in the root and B.TXT through the SUB folder, each yielding its five
            // bytes.
            Assert.Equal("hello", Encoding.ASCII.GetString(jam.RootDirectory.ChildFileWithName("A.TXT").Data));
            Assert.Equal("world", Encoding.ASCII.GetString(jam.RootDirectory.ChildDirWithName("SUB").ChildFileWithName("B.TXT").Data));
        }

        [Fact]
        public void ExtractsArchiveWithAndWithoutLog() {
            JAM jam = JAM.FromArchive(Archive());
            string quiet = TempPath(), logged = TempPath();
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            // Console.Out is captured so the quiet extraction can be shown to print nothing and
            // the logged one to mention B.TXT; it is restored in finally even if an extraction
            // throws.
            Console.SetOut(log);
            try {
                jam.ExtractToDisk(quiet);
                Assert.Equal("", log.ToString());
                jam.ExtractToDisk(logged, true);
            } finally {
                Console.SetOut(console);
            }

            Assert.Contains("B.TXT", log.ToString());
            foreach (string dir in new[] { quiet, logged }) {
                Assert.Equal("hello", File.ReadAllText(Path.Combine(dir, "A.TXT")));
                Assert.Equal("world", File.ReadAllText(Path.Combine(dir, "SUB", "B.TXT")));
            }
        }

        [Fact]
        public void BuildsTreeFromDirectory() {
            string dir = TempPath();
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "world");

            JAM jam = JAM.FromDirectory(dir);
            // A tree built from a folder has an empty root name and keeps child names in the case
            // found on disk.
            Assert.Equal("", jam.RootDirectory.Name);
            Assert.Equal("world", Encoding.ASCII.GetString(jam.RootDirectory.ChildDirWithName("sub").ChildFileWithName("b.txt").Data));

            string output = TempPath();
            jam.ExtractToDisk(output);
            Assert.True(File.Exists(Path.Combine(output, "sub", "b.txt")));
        }

        [Fact]
        public void JamRefusesBadInput() {
            Assert.Throws<Exception>(() => JAM.FromArchive(Archive("LJAX")));
            // The 13-character name does not fit the 12-byte name field, and a missing child
            // folder throws instead of returning null.
            Assert.Throws<Exception>(() => new JAM.File("thirteen.char", new byte[0]));
            Assert.Throws<Exception>(() => JAM.FromArchive(Archive()).RootDirectory.ChildDirWithName("NONE"));

            JAM jam = new JAM();
            // A file named ../evil must make extraction throw before anything is written beside
            // the output folder.
            jam.RootDirectory.ChildFiles.Add(new JAM.File("../evil", new byte[1]));
            string output = TempPath();
            Assert.Throws<Exception>(() => jam.ExtractToDisk(output));
            Assert.False(File.Exists(Path.Combine(output, "..", "evil")));
        }

        [Fact]
        public void ReadsCheckpointsWrittenWithTheWriters() {
            string path = TempPath();
            File.WriteAllBytes(path, Checkpoints().ToArray());
            CPB cpb = new CPB();

            Assert.True(cpb.LoadFromFile(path));
            File.Open(path, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose(); // the file was closed
            Assert.Equal(2, cpb.Checkpoints.Length);
            Assert.Equal(102, cpb.Checkpoints[1].id);
            Assert.Equal(new float[] { 20, 40, -60, 1, 5 }, new[] { cpb.Checkpoints[1].x, cpb.Checkpoints[1].y, cpb.Checkpoints[1].z, cpb.Checkpoints[1].ny, cpb.Checkpoints[1].f4 });
        }

        [Fact]
        public void CheckpointByteOutOfPlaceReturnsFalse() {
            byte[] data = Checkpoints().ToArray();
            // The second-last byte is the last checkpoint's closing brace; replacing it with 0x00
            // must make loading return false.
            data[data.Length - 2] = 0x00;
            Assert.False(new CPB().LoadFromStream(new MemoryStream(data)));
        }
    }
}
