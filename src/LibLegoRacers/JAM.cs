using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace LibLegoRacers {
    /// <summary>
    /// In-memory tree of a JAM archive. Names fill fixed 12-byte fields, while counts, offsets and
    /// sizes are unsigned 32-bit values.
    /// </summary>
    public class JAM {

        private const string MAGIC = "LJAM";
        private const int FILE_NAME_LEN = 12;
        private Directory _RootDirectory = new Directory();


        /*
         * ExtractToDisk
         * Extract JAM Archive to location on disk.
         * 
         * @output_dir = The location to extract the archive to.
         * @console_log = Weather or not to log activities to the Console
         */
        public void ExtractToDisk(string output_dir) {
            ExtractToDisk(_RootDirectory, output_dir, 0);
        }

        public void ExtractToDisk(string output_dir, bool console_log) {
            ExtractToDisk(_RootDirectory, output_dir, 0, console_log);
        }

        private void ExtractToDisk(Directory node, string output_dir, int indent) {
            ExtractToDisk(node, output_dir, indent, false);
        }

        /// <summary>
        /// The target folder is created before its contents. Stored names are NUL-padded, so the
        /// padding is stripped before names become paths.
        /// </summary>
        private void ExtractToDisk(Directory node, string output_dir, int indent, bool console_log) {
            if (!System.IO.Directory.Exists(output_dir))
                System.IO.Directory.CreateDirectory(output_dir);

            if (console_log)
                Console.WriteLine("".PadLeft(indent) + node.Name);

            foreach (Directory child in node.ChildDirectories)
                ExtractToDisk(child, CombineEntryPath(output_dir, child.Name.Replace("\0", "")), indent + 1, console_log);

            foreach (File child in node.ChildFiles) {
                if (console_log)
                    Console.WriteLine("".PadLeft(indent + 1) + child.Name);

                string path = CombineEntryPath(output_dir, child.Name.Replace("\0", ""));

                // An existing file is left as it is, so extracting twice over the same folder
                // keeps the first copy.
                if (!System.IO.File.Exists(path))
                    using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write)) {
                        stream.Write(child.Data, 0, child.Data.Length);
                    }
            }
        }

        //Combines an entry name with its parent folder; the entry must be a direct child of that folder.
        private static string CombineEntryPath(string output_dir, string name) {
            // Both paths are resolved to full form so that "..", rooted names or separators inside
            // a name are caught. Example: "..\x" or "a\b" resolve to a parent other than baseDir
            // and throw. The comparison ignores case and trailing separators.
            char[] separators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            string baseDir = Path.GetFullPath(output_dir);
            string path = Path.GetFullPath(Path.Combine(baseDir, name));
            string parent = Path.GetDirectoryName(path);

            if (parent == null || !string.Equals(parent.TrimEnd(separators), baseDir.TrimEnd(separators), StringComparison.OrdinalIgnoreCase))
                throw new Exception("Invalid entry name: " + name);

            return path;
        }

        /*
         * FromArchive
         * Create JAM Archive from an existing .jam file.
         * 
         * @param = Path to a .jam file.
         */
        public static JAM FromArchive(string path) {
            JAM obj = new JAM();

            // The whole archive is held in memory. Offsets stored in the archive are absolute
            // positions in this buffer.
            byte[] buffer = System.IO.File.ReadAllBytes(path);

            // A file shorter than 4 bytes makes GetString throw before the magic is compared.
            if (Encoding.ASCII.GetString(buffer, 0, 4) != MAGIC)
                throw new Exception("Invalid magic.");

            // The root directory table starts right after the 4-byte magic.
            TraverseArchive(buffer, 4, obj.RootDirectory);

            return obj;
        }

        /*
         * FromDirectory
         * Create a JAM Archive from a directory on disk.
         * 
         * @path = Path to the directory to turn into an archive.
         */
        public static JAM FromDirectory(string path) {
            JAM obj = new JAM();
            obj.RootDirectory = Directory.FromDirectory(path);
            return obj;
        }

        //Traverses through the archive, building up as it goes and extracts the data.
        private static void TraverseArchive(byte[] data, int offset, Directory node) {
            uint childFileCount = BitConverter.ToUInt32(data, offset);
            offset += 4;

            for (int i = 0; i < childFileCount; i++) {
                // The name keeps its NUL padding. Lookups and extraction strip "\0" themselves.
                string name = Encoding.ASCII.GetString(data, offset, FILE_NAME_LEN);
                offset += FILE_NAME_LEN;

                uint fileLocation = BitConverter.ToUInt32(data, offset);
                offset += 4;

                uint fileSize = BitConverter.ToUInt32(data, offset);
                offset += 4;
                byte[] fileData = new byte[fileSize];

                // Copies from the absolute offset. An offset plus size beyond the buffer throws
                // IndexOutOfRangeException.
                for (int j = 0; j < fileData.Length; j++)
                    fileData[j] = data[fileLocation + j];

                node.ChildFiles.Add(new File(name, fileData));
            }

            uint childDirectoryCount = BitConverter.ToUInt32(data, offset);
            offset += 4;

            for (int i = 0; i < childDirectoryCount; i++) {
                string directoryName = Encoding.ASCII.GetString(data, offset, FILE_NAME_LEN);
                offset += FILE_NAME_LEN;

                uint directoryOffset = BitConverter.ToUInt32(data, offset);
                offset += 4;

                // Exactly 12 chars are read, so the Name setter's limit is always met here.
                Directory dir = new Directory() { Name = directoryName };
                // The subdirectory's table is parsed fully before the directory is attached to
                // node.
                TraverseArchive(data, (int)directoryOffset, dir);
                node.ChildDirectories.Add(dir);
            }
        }


        /*
         * RootDirectory
         * Returns the root directory of the archive. You must build your own archive from here.
         */
        public Directory RootDirectory {
            get {
                return _RootDirectory;
            }
            set {
                _RootDirectory = value;
            }
        }


        public class Directory {
            private List<Directory> _ChildDirectories;
            private List<File> _ChildFiles;
            private string _Name;

            /*
             * Directory
             * Constructs a new empty master directory.
             */
            public Directory() {
                // Starts with an empty name and empty child lists; this is the state of an archive
                // root.
                Name = "";
                ChildDirectories = new List<Directory>();
                _ChildFiles = new List<File>();
            }

            /*
             * Directory
             * Constructs a fully defined directory.
             * 
             * @name = The name of the directory.
             * @directories = List of child <code>Directory</code> objects.
             * @files = List of child <code>File</code> objects.
             */
            public Directory(string name, List<Directory> directories, List<File> files) {
                // The lists are kept by reference, so later changes to them by the caller show up
                // in this directory. This constructor bypasses the property setters.
                Name = name;
                _ChildDirectories = directories;
                _ChildFiles = files;
            }

            /*
             * ChildDirWithName
             * Get a child directory by its name.
             * @name = Name of the child.
             */
            public Directory ChildDirWithName(string name) {
                // Strips NUL padding from stored names but not from name. The match is
                // case-sensitive, and the first match wins.
                foreach (Directory curr in this.ChildDirectories)
                    if (curr.Name.Replace("\0", "") == name)
                        return curr;
                throw new Exception("No child with that name was found.");
            }

            /*
             * ChildFileWithName
             * Get a file by its filename.
             * @name = Filename of the child.
             */
            public File ChildFileWithName(string name) {
                foreach (File curr in this.ChildFiles)
                    if (curr.Name.Replace("\0", "") == name)
                        return curr;
                throw new Exception("No child with that name was found.");
            }

            /*
             * FromDirectory
             * Constructs a new Directory from the specified path on disk.
             * 
             * @param = The path to generate a Directory map from.
             */
            public static Directory FromDirectory(string path) {
                Directory obj = new Directory();
                // Subfolders are added before files. Each child takes its folder name, and a name
                // over 12 chars throws from the Name setter. The directory built for path itself
                // keeps an empty name.
                foreach (string folder in System.IO.Directory.GetDirectories(path, "*", SearchOption.TopDirectoryOnly)) {
                    Directory child = Directory.FromDirectory(folder);
                    child.Name = new DirectoryInfo(folder).Name;
                    obj.ChildDirectories.Add(child);
                }
                foreach (string file in System.IO.Directory.GetFiles(path, "*", SearchOption.TopDirectoryOnly))
                    obj.ChildFiles.Add(File.FromFile(file));

                return obj;
            }

            /*
             * ChildDirectories [get; set]
             * Gets or sets a list of all child directories.
             */
            public List<Directory> ChildDirectories {
                get {
                    return _ChildDirectories;
                }
                set {
                    if (value.Count > uint.MaxValue)
                        throw new Exception("Directory cannot exceed " + uint.MaxValue + " child directories.");
                    _ChildDirectories = value;
                }
            }

            /*
             * ChildFiles [get; set]
             * Gets or sets a list of all child files.
             */
            public List<File> ChildFiles {
                get {
                    return _ChildFiles;
                }
                set {
                    if (value.Count > uint.MaxValue)
                        throw new Exception("Directory cannot exceed " + uint.MaxValue + " child files.");
                    _ChildFiles = value;
                }
            }

            /*
             * Name [get; set]
             * Gets or sets the name of the Directory. Only 12 characters allowed.
             */
            public string Name {
                get {
                    return _Name;
                }
                set {
                    // The limit matches the fixed 12-byte name field. Names read from an archive
                    // are exactly 12 chars, including padding.
                    if (value.Length > FILE_NAME_LEN)
                        throw new Exception("Name cannot exceed " + FILE_NAME_LEN + " chars in length.");
                    _Name = value;
                }
            }
        }

        public class File {
            private byte[] _Data;
            private string _Name;

            /*
             * File
             * Constructs an empty file.
             */
            public File() {
                Name = "";
                Data = new byte[0];
            }

            /*
             * File
             * Constructs a file using the specified parameters.
             */
            public File(string name, byte[] data) {
                Name = name;
                Data = data;
            }

            /*
            * FromFile
             * Constructs a new file from the specified path on disk.
             */
            public static File FromFile(string path) {
                // The name includes the extension, so the full name must fit in 12 chars. The
                // whole content is loaded into memory.
                return new File() { Name = new FileInfo(path).Name, Data = System.IO.File.ReadAllBytes(path) };
            }

            /*
             * Data [get; set]
             * Gets or sets the file's data.
             */
            public byte[] Data {
                get {
                    return _Data;
                }
                set {
                    // File sizes are stored as u32 in the archive, hence this limit.
                    if (value.LongLength > uint.MaxValue)
                        throw new Exception("Data cannot exceed " + uint.MaxValue + " bytes in length.");
                    _Data = value;
                }
            }

            /*
             * Name [get; set]
             * Gets or sets the name of the file. Only 12 characters allowed.
             */
            public string Name {
                get {
                    return _Name;
                }
                set {
                    if (value.Length > FILE_NAME_LEN)
                        throw new Exception("Name cannot exceed " + FILE_NAME_LEN + " chars in length.");
                    _Name = value;
                }
            }
        }
    }
}
