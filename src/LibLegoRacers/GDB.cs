/*
 * Parses a model stored as a series of tagged blocks into flat vertex and triangle arrays.
 * LoadFromStream reads one block at a time. A block is a struct definition, a scale value, or a
 * bracketed item count followed by items between moustaches, and each item is checked against the
 * block's signature through ReadValue. ReadValue and SkipItems share the struct table and the
 * queue of owed types: a struct or array type byte expands into the member types it owes, and the
 * values that follow are read by those types without type bytes of their own. Vertices and
 * Triangles are replaced only when the whole stream parses.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace LibLegoRacers {
    public class GDB {
        /// <summary>
        /// Position and normal. Vertices from a colour block leave the normal at zero.
        /// </summary>
        public struct vertex {
            public float x;
            public float y;
            public float z;
            public float nx;
            public float ny;
            public float nz;
        }

        /// <summary>
        /// DrawObject uses these values as indices into Vertices, which gathers every vertex block
        /// in file order.
        /// </summary>
        public struct triangle {
            public int v1;
            public int v2;
            public int v3;
        }

        private const byte BLOCK_ID_MATERIALS = 0x27;
        private const byte BLOCK_ID_VERTICES_NORMAL = 0x29;
        private const byte BLOCK_ID_VERTICES_COLOR = 0x2A;
        private const byte BLOCK_ID_TRIANGLES = 0x2D;
        private const byte BLOCK_ID_METADATA = 0x2E;
        private const byte BLOCK_ID_SCALE = 0x33;

        /// <summary>
        /// SkipItems treats these type bytes as the start of a value and hands them to ReadValue,
        /// so arrays and struct definitions are handled there too.
        /// </summary>
        private static readonly byte[] VALUE_TYPES = { BinaryFile.TYPE_FLOAT, BinaryFile.TYPE_INT32, BinaryFile.TYPE_INT16, BinaryFile.TYPE_BYTE, BinaryFile.TYPE_STRING, BinaryFile.TYPE_ARRAY, BinaryFile.TYPE_STRUCT };

        /// <summary>
        /// A failed load returns before the assignments at the end, so these keep their previous
        /// contents.
        /// </summary>
        public vertex[] Vertices = new vertex[0];
        public triangle[] Triangles = new triangle[0];

        /*
         * LoadFromFile
         * @path = the path of the GDB file
         * 
         * Opens the model file and reads it with LoadFromStream. Returns if the file was read or not.
         */
        public bool LoadFromFile(string path) {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                return LoadFromStream(stream);
        }

        /*
         * LoadFromStream
         * @stream = the model's stream (usually opened by LoadFromFile)
         * 
         * Reads the model's blocks through the BinaryFile class and keeps its vertices and triangles.
         * Returns if the stream was read or not; a byte out of place returns false.
         */
        public bool LoadFromStream(Stream stream) {
            Dictionary<byte, byte[]> structs = new Dictionary<byte, byte[]>();
            Queue<byte> untyped = new Queue<byte>(); // types of the values a struct or an array still owes
            List<vertex> vertices = new List<vertex>();
            List<triangle> triangles = new List<triangle>();
            object value;

            while (BinaryFile.PeekByte(stream) != -1) {
                byte block = (byte)stream.ReadByte();

                // A struct definition may stand between blocks. It has no brackets and is only
                // recorded.
                if (block == BinaryFile.TYPE_STRUCT) {
                    ReadStructDef(stream, structs);
                    continue;
                }

                // The scale block is a single value, which must be a float, with no count or
                // moustaches.
                if (block == BLOCK_ID_SCALE) {
                    if (!ReadValue(stream, structs, untyped, BinaryFile.TYPE_FLOAT, out value))
                        return false;
                    continue;
                }

                // Every other block opens with '[', TYPE_INT32, the item count, ']' and then '{'.
                // A wrong byte anywhere fails the whole load.
                if (stream.ReadByte() != BinaryFile.LEFT_BRACKET)
                    return false;

                if (stream.ReadByte() != BinaryFile.TYPE_INT32)
                    return false;

                Int32 count = BinaryFile.ReadInt32(stream);

                if (stream.ReadByte() != BinaryFile.RIGHT_BRACKET)
                    return false;

                if (stream.ReadByte() != BinaryFile.LEFT_MOUSTACHE)
                    return false;

                // A signature gives one item's value types in order. A normal-vertex item is eight
                // floats: 0–2 are the position, 5–7 the normal, and 3–4 are read but not kept.
                byte F = BinaryFile.TYPE_FLOAT, B = BinaryFile.TYPE_BYTE, I = BinaryFile.TYPE_INT32;
                byte[] signature;

                // Any block id not listed here fails the load, because its item layout is unknown.
                if (block == BLOCK_ID_MATERIALS)
                    signature = new byte[] { BinaryFile.TYPE_STRING };
                else if (block == BLOCK_ID_VERTICES_NORMAL)
                    signature = new byte[] { F, F, F, F, F, F, F, F };
                else if (block == BLOCK_ID_VERTICES_COLOR)
                    signature = new byte[] { F, F, F, F, F, B, B, B, B };
                else if (block == BLOCK_ID_TRIANGLES)
                    signature = new byte[] { I, I, I };
                else if (block == BLOCK_ID_METADATA) {
                    // For metadata the count is ignored. SkipItems reads up to and including the
                    // matching '}', so no closing check follows.
                    if (!SkipItems(stream, structs, untyped))
                        return false;
                    continue;
                } else
                    return false;

                for (int i = 0; i < count; i++) {
                    object[] item = new object[signature.Length];

                    for (int j = 0; j < item.Length; j++)
                        if (!ReadValue(stream, structs, untyped, signature[j], out item[j]))
                            return false;

                    // ReadValue also accepts int16 and byte where TYPE_INT32 is expected, so
                    // Convert.ToInt32 widens whatever boxed type comes back. Float fields are
                    // unboxed directly because only TYPE_FLOAT passes for them. Material strings
                    // are checked but not kept.
                    if (block == BLOCK_ID_TRIANGLES)
                        triangles.Add(new triangle() { v1 = Convert.ToInt32(item[0]), v2 = Convert.ToInt32(item[1]), v3 = Convert.ToInt32(item[2]) });
                    else if (block == BLOCK_ID_VERTICES_NORMAL)
                        vertices.Add(new vertex() { x = (float)item[0], y = (float)item[1], z = (float)item[2], nx = (float)item[5], ny = (float)item[6], nz = (float)item[7] });
                    else if (block == BLOCK_ID_VERTICES_COLOR)
                        vertices.Add(new vertex() { x = (float)item[0], y = (float)item[1], z = (float)item[2] });
                }

                // The last item must have used every type a struct or array owed. Leftover types
                // mean the count and the data disagree.
                if (untyped.Count > 0 || stream.ReadByte() != BinaryFile.RIGHT_MOUSTACHE)
                    return false;
            }

            this.Vertices = vertices.ToArray();
            this.Triangles = triangles.ToArray();
            return true;
        }

        //Reads a struct definition after its TYPE_STRUCT byte: its id, its length and that many type bytes.
        private static void ReadStructDef(Stream stream, Dictionary<byte, byte[]> structs) {
            byte id = (byte)stream.ReadByte();
            byte[] types = new byte[stream.ReadByte()];
            stream.Read(types, 0, types.Length);
            // A later definition with the same id replaces the earlier one.
            structs[id] = types;
        }

        /*
         * Reads the next value, typed or owed by a struct instance or an array, and returns false where its type isn't
         * the expected one (any of the integer types for TYPE_INT32, any type for 0).
         */
        private static bool ReadValue(Stream stream, Dictionary<byte, byte[]> structs, Queue<byte> untyped, byte expected, out object value) {
            value = null;

            // The stream supplies a new type byte only when nothing is owed. A struct definition
            // met here is recorded, and the loop then reads another type byte.
            while (untyped.Count == 0) {
                byte type = (byte)stream.ReadByte();
                byte[] owed = { type };

                if (type == BinaryFile.TYPE_STRUCT) {
                    ReadStructDef(stream, structs);
                    continue;
                }

                // An array is an int16 length and one element type. For example, length 3 of a
                // struct whose members are {FLOAT, BYTE} queues FLOAT, BYTE three times, and the
                // next six calls read those six values. A zero-length array queues nothing, so the
                // loop reads a further type byte.
                if (type == BinaryFile.TYPE_ARRAY) {
                    Int16 length = BinaryFile.ReadInt16(stream);
                    type = (byte)stream.ReadByte();
                    owed = new byte[length];

                    for (int i = 0; i < length; i++)
                        owed[i] = type;
                }

                // Struct members are queued as written and not expanded again. A plain type queues
                // itself and is dequeued at once.
                foreach (byte t in owed)
                    foreach (byte member in structs.ContainsKey(t) ? structs[t] : new byte[] { t })
                        untyped.Enqueue(member);
            }

            byte next = untyped.Dequeue();

            // An owed type that is not a plain value, such as a struct id listed as a member,
            // gives false.
            if (next == BinaryFile.TYPE_FLOAT)
                value = BinaryFile.ReadFloat(stream);
            else if (next == BinaryFile.TYPE_INT32)
                value = BinaryFile.ReadInt32(stream);
            else if (next == BinaryFile.TYPE_INT16)
                value = BinaryFile.ReadInt16(stream);
            else if (next == BinaryFile.TYPE_BYTE)
                value = (byte)stream.ReadByte();
            else if (next == BinaryFile.TYPE_STRING)
                value = BinaryFile.ReadNullTerminatedString(stream);
            else
                return false;

            // On a type mismatch the value has already been read, so the stream has moved past it
            // even though false is returned.
            return expected == 0 || next == expected || (expected == BinaryFile.TYPE_INT32 && (next == BinaryFile.TYPE_INT16 || next == BinaryFile.TYPE_BYTE));
        }

        //Reads past a block's items, nested blocks included, and its closing moustache.
        private static bool SkipItems(Stream stream, Dictionary<byte, byte[]> structs, Queue<byte> untyped) {
            object value;

            // depth counts the '{' bytes opened inside the block. The block's own '{' was read by
            // the caller, so its '}' takes depth to -1 and ends the loop.
            for (int depth = 0; depth >= 0; ) {
                int next = BinaryFile.PeekByte(stream);

                if (next == -1)
                    return false;

                // A value starts wherever types are owed, or where the next byte is a value type
                // or a known struct id. Any other byte is consumed as punctuation; only braces
                // change depth.
                if (untyped.Count > 0 || Array.IndexOf(VALUE_TYPES, (byte)next) >= 0 || structs.ContainsKey((byte)next)) {
                    if (!ReadValue(stream, structs, untyped, 0, out value))
                        return false;
                } else if (stream.ReadByte() == BinaryFile.LEFT_MOUSTACHE)
                    depth++;
                else if (next == BinaryFile.RIGHT_MOUSTACHE)
                    depth--;
            }

            return true;
        }
    }
}
