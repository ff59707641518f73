/*
 * Reads and writes a tagged binary format on a Stream. Each Write method can first emit a one-byte
 * type tag from the TYPE_ constants, then the value's bytes in BitConverter's machine byte order.
 * The Read methods consume only the value bytes, so the caller must read or peek the tag itself.
 * Struct definitions are byte signatures that the caller keeps in a dictionary keyed by struct id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LibLegoRacers {
    public static class BinaryFile {
        public const byte LEFT_BRACKET = 0x07;
        public const byte LEFT_MOUSTACHE = 0x05;
        public const byte RIGHT_BRACKET = 0x08;
        public const byte RIGHT_MOUSTACHE = 0x06;

        public const byte TYPE_ARRAY = 0x14;
        public const byte TYPE_BYTE = 0x0C;
        public const byte TYPE_FLOAT = 0x3;
        public const byte TYPE_INT16 = 0x0E;
        public const byte TYPE_INT32 = 0x04;
        public const byte TYPE_STRING = 0x2;
        public const byte TYPE_STRUCT = 0x16;

        /// <summary>
        /// Returns true only when tocheck is a key and its stored signature has the same length and
        /// bytes as signature; a missing key returns false rather than throwing.
        /// </summary>
        public static bool CheckStructBySignature(Dictionary<byte, byte[]> structs, byte[] signature, byte tocheck) {
            if (!structs.ContainsKey(tocheck))
                return false;

            if (structs[tocheck].Length != signature.Length)
                return false;

            for (int i = 0; i < structs[tocheck].Length; i++)
                if (structs[tocheck][i] != signature[i])
                    return false;

            return true;
        }

        /// <summary>
        /// Returns the first key, in the dictionary's enumeration order, whose signature matches
        /// exactly, so if ids share a signature that order decides the result; no match throws.
        /// </summary>
        public static byte FindStructBySignature(Dictionary<byte, byte[]> structs, byte[] signature) {
            foreach (KeyValuePair<byte, byte[]> pair in structs) {
                if (pair.Value.Length != signature.Length)
                    continue;

                bool good = true;

                for (int i = 0; i < pair.Value.Length; i++)
                    if (pair.Value[i] != signature[i]) {
                        good = false;
                        break;
                    }

                if (good)
                    return pair.Key;
            }

            throw new Exception("Specified signature doesn't exist!");
        }

        /// <summary>
        /// Reads one byte and steps back so the next read sees it again, which requires a seekable
        /// stream.
        /// </summary>
        public static int PeekByte(Stream stream) {
            int result = stream.ReadByte();
            stream.Position -= 1;

            return result;
        }

        public static float ReadFloat(Stream stream) {
            byte[] data = new byte[4];
            stream.Read(data, 0, data.Length);
            return BitConverter.ToSingle(data, 0);
        }

        public static Int16 ReadInt16(Stream stream) {
            byte[] data = new byte[2];
            stream.Read(data, 0, data.Length);
            return BitConverter.ToInt16(data, 0);
        }

        public static Int32 ReadInt32(Stream stream) {
            byte[] data = new byte[4];
            stream.Read(data, 0, data.Length);
            return BitConverter.ToInt32(data, 0);
        }

        /// <summary>
        /// Maps each byte straight to a char until a zero byte or end of stream (ReadByte gives
        /// -1); the terminator is consumed but not kept.
        /// </summary>
        public static string ReadNullTerminatedString(Stream stream) {
            int c;
            string result = "";

            while ((c = stream.ReadByte()) > 0x00)
                result += (char)c;

            return result;
        }

        /// <summary>
        /// Writes the array tag, the count as an untagged Int16 and the element tag; three Int32
        /// elements on a little-endian machine give 0x14 0x03 0x00 0x04.
        /// </summary>
        public static void WriteArrayHeader(Stream stream, Int16 length, byte type) {
            stream.WriteByte(TYPE_ARRAY);
            WriteInt16(stream, length, false);
            stream.WriteByte(type);
        }

        public static void WriteFloat32(Stream stream, float value, bool type_byte) {
            if (type_byte)
                stream.WriteByte(TYPE_FLOAT);

            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
        }

        public static void WriteInt16(Stream stream, Int16 value, bool type_byte) {
            if (type_byte)
                stream.WriteByte(TYPE_INT16);

            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
        }

        public static void WriteInt32(Stream stream, Int32 value, bool type_byte) {
            if (type_byte)
                stream.WriteByte(TYPE_INT32);

            byte[] buffer = BitConverter.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Encoding.ASCII turns characters outside ASCII into '?', and the trailing zero is the
        /// terminator that ReadNullTerminatedString stops at.
        /// </summary>
        public static void WriteNullTerminatedString(Stream stream, string value, bool type_byte) {
            if (type_byte)
                stream.WriteByte(TYPE_STRING);

            byte[] buffer = Encoding.ASCII.GetBytes(value);
            stream.Write(buffer, 0, buffer.Length);
            stream.WriteByte(0x00);
        }

        public static void WriteStructDef(Stream stream, byte struct_id, byte[] struct_def) {
            stream.WriteByte(TYPE_STRUCT);
            stream.WriteByte(struct_id);
            // The length is stored in one byte, so only its low 8 bits survive, while all
            // definition bytes are still written.
            stream.WriteByte((byte)struct_def.Length);
            stream.Write(struct_def, 0, struct_def.Length);
        }
    }
}
