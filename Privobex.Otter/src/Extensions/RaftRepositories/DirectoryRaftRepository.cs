/*
 * Stores a raft in a folder on the local disk: each item type has its own subfolder with one file
 * per item, and variables live in a single file named variables at the root. Variable changes read
 * the whole file into a dictionary, change it and rewrite the file, so SetVariable and
 * DeleteVariable rely on GetVariables and SaveVariables. Item paths go through GetItemPath, which
 * keeps names inside the type's subfolder. When ReadOnly is set, each writing operation throws
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using Privobex.Documentation;
using Privobex.ExecutionEngine;
using Privobex.IO;
using Privobex.Otter.Extensibility;
using Privobex.Otter.Extensibility.RaftRepositories;
using Privobex.Serialization;

namespace Privobex.Otter.Extensions.RaftRepositories
{
    [DisplayName("File system")]
    [Description("The raft is persisted as a simple file structure on disk; this may be appropriate for using shared rafts or for quick testing purposes.")]
    public class DirectoryRaftRepository : RaftRepository
    {
        [Persistent]
        [DisplayName("Path on disk")]
        [Description("This always will refer to the local Otter server.")]
        [Required]
        public string RepositoryPath { get; set; }

        [Persistent]
        [DisplayName("Read only")]
        [Description("When set, the contents of the raft will not be editable from the UI.")]
        public bool ReadOnly { get; set; }
        /// <summary>
        /// Exposes the persisted ReadOnly setting as the read-only state that each write checks.
        /// </summary>
        public override bool IsReadOnly => this.ReadOnly;

        public override RichDescription GetDescription() => new RichDescription("A ", this.IsReadOnly ? new Hilite("read only") : new Hilite(""), "disk-based raft stored at ", new DirectoryHilite(this.RepositoryPath));

        public override IReadOnlyDictionary<RuntimeVariableName, string> GetVariables()
        {
            var filename = PathEx.Combine(this.RepositoryPath, "variables");
            // A missing file, or one removed between this check and the open, yields an empty
            // dictionary rather than an error.
            if (FileEx.Exists(filename))
            {
                try
                {
                    using (var fileStream = FileEx.Open(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
                    using (var tr = new StreamReader(fileStream, Encoding.UTF8))
                    {
                        // The format read here by ReadStandardVariableData is the one written back
                        // by WriteStandardVariableData in SaveVariables.
                        return ReadStandardVariableData(tr);
                    }
                }
                catch (FileNotFoundException)
                {
                }
                catch (DirectoryNotFoundException)
                {
                }
            }

            return new Dictionary<RuntimeVariableName, string>();
        }
        public override void SetVariable(RuntimeVariableName name, string value)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            if (this.IsReadOnly)
                throw new NotSupportedException();

            // A null value is stored as an empty string.
            value = value ?? string.Empty;

            // The cast requires GetVariables to hand back a Dictionary instance; any other
            // IReadOnlyDictionary implementation would throw InvalidCastException here.
            var vars = (Dictionary<RuntimeVariableName, string>)this.GetVariables();
            // The file is rewritten only when the variable is new or its value differs, e.g.
            // setting x to its current value leaves the file untouched.
            if (!vars.TryGetValue(name, out var existingVar) || existingVar != value)
            {
                vars[name] = value;
                this.SaveVariables(vars);
            }
        }
        public override bool DeleteVariable(RuntimeVariableName name)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            if (this.IsReadOnly)
                throw new NotSupportedException();

            var vars = (Dictionary<RuntimeVariableName, string>)this.GetVariables();
            // Returns false without touching the file when the name was not present.
            if (vars.Remove(name))
            {
                this.SaveVariables(vars);
                return true;
            }

            return false;
        }
        public override IEnumerable<RaftItem> GetRaftItems()
        {
            // A missing repository folder yields no items rather than throwing.
            if (!DirectoryEx.Exists(this.RepositoryPath))
                yield break;

            foreach (var dir in DirectoryEx.EnumerateDirectories(this.RepositoryPath))
            {
                // Subfolders whose names map to no known item type are skipped; files lying at the
                // root, such as variables, are never listed because only directories are walked
                // there.
                var itemType = TryParseStandardTypeName(dir.Name);
                if (!itemType.HasValue)
                    continue;

                foreach (var file in DirectoryEx.EnumerateFiles(dir.FullName))
                {
                    // Each file becomes one item named by its file name and stamped with its UTC
                    // write time.
                    yield return new RaftItem(itemType.Value, file.Name, file.LastWriteTimeUtc);
                }
            }
        }
        public override IEnumerable<RaftItem> GetRaftItems(RaftItemType type)
        {
            var fullPath = PathEx.Combine(this.RepositoryPath, GetStandardTypeName(type));
            if (!DirectoryEx.Exists(fullPath))
                yield break;

            foreach (var file in DirectoryEx.EnumerateFiles(fullPath))
            {
                // The name is the path relative to the type folder; anything still containing a
                // separator lies in a nested folder and is skipped, e.g. a.txt in the type folder
                // is kept while sub\b.txt is not.
                var path = file.FullName.Substring(fullPath.Length).Trim(Path.DirectorySeparatorChar);
                if(path.IndexOf(Path.DirectorySeparatorChar) >= 0)
                    continue;

                yield return new RaftItem(type, path, file.LastWriteTimeUtc);
            }
        }
        public override Stream OpenRaftItem(RaftItemType type, string name, FileMode fileMode, FileAccess fileAccess)
        {
            // Null or empty names are rejected; on a read-only raft writes throw but reads are
            // allowed.
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (this.IsReadOnly && fileAccess != FileAccess.Read)
                throw new NotSupportedException();

            var fullPath = this.GetItemPath(type, name);
            // The containing folder is created only for writes, so reads never create folders.
            if (fileAccess != FileAccess.Read)
                DirectoryEx.Create(PathEx.GetDirectoryName(fullPath));

            try
            {
                // Readers share read access with others; writers take the file exclusively.
                return FileEx.Open(fullPath, fileMode, fileAccess, fileAccess == FileAccess.Read ? FileShare.Read : FileShare.None);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
        }
        public override void DeleteRaftItem(RaftItemType type, string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException(nameof(name));
            if (this.IsReadOnly)
                throw new NotSupportedException();

            var fullPath = this.GetItemPath(type, name);
            // Deleting an item that does not exist does nothing.
            if (FileEx.Exists(fullPath))
                FileEx.Delete(fullPath);
        }

        private string GetItemPath(RaftItemType type, string name)
        {
            // Both paths are made absolute so ".." segments are resolved before comparing; a name
            // like ..\..\x that lands outside the type folder throws ArgumentException.
            var typePath = Path.GetFullPath(PathEx.Combine(this.RepositoryPath, GetStandardTypeName(type)));
            var fullPath = Path.GetFullPath(PathEx.Combine(typePath, name));
            // The trailing separator stops a sibling folder sharing the same leading text, e.g.
            // typeX beside type, from passing; the comparison ignores case.
            var prefix = typePath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("The raft item name must refer to a location inside the raft.", nameof(name));

            return fullPath;
        }

        private void SaveVariables(Dictionary<RuntimeVariableName, string> vars)
        {
            var filename = PathEx.Combine(this.RepositoryPath, "variables");
            // The root folder is created first, since the raft may not have been written to yet.
            DirectoryEx.Create(this.RepositoryPath);
            // FileMode.Create replaces the whole file, written as UTF-8 without a byte order mark.
            using (var fileStream = FileEx.Open(filename, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var tw = new StreamWriter(fileStream, new UTF8Encoding(false)))
            {
                WriteStandardVariableData(vars, tw);
            }
        }
    }
}
