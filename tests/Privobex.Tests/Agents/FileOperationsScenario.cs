/*
 * Runs one fixed sequence of file operations through whatever executer it is given and asserts the
 * results, so the local and the agent-based executers meet the same expectations. Every path is
 * built with the executer's own CombinePath. Each step reads back what earlier steps wrote under
 * root, so the order of the steps matters.
 */
using System.IO;
using System.Linq;
using Privobex.Agents;
using Privobex.IO;
using Xunit;

namespace Privobex.Tests.Agents
{
    /// <summary>
    /// The file helpers on a folder, through any <see cref="IFileOperationsExecuter"/>: text, batch copy into a
    /// subfolder, zip and extract with a subfolder, listing and delete.
    /// </summary>
    internal static class FileOperationsScenario
    {
        public static void Run(IFileOperationsExecuter files, string root)
        {
            var source = files.CombinePath(root, "src");
            files.CreateDirectory(files.CombinePath(source, "sub"));
            files.WriteAllText(files.CombinePath(source, "a.txt"), "alpha");
            files.WriteAllText(files.CombinePath(source, "sub", "b.txt"), "beta");
            Assert.Equal("alpha", files.ReadAllText(files.CombinePath(source, "a.txt")));
            files.WriteAllText(files.CombinePath(root, "lines.txt"), "one\ntwo");
            var lines = files.ReadAllLines(files.CombinePath(root, "lines.txt"));
            // The bare LF in "one\ntwo" must come back as exactly two lines, and First and the
            // whole sequence are both checked.
            Assert.Equal("one", lines.First());
            Assert.Equal(new[] { "one", "two" }, lines);

            // Targets pair with sources by position: a.txt becomes copy\x\a2.txt, which needs the
            // x folder created, and sub\b.txt becomes copy\b2.txt. Only the first pair is read
            // back.
            files.FileCopyBatch(source, new[] { "a.txt", "sub\\b.txt" }, files.CombinePath(root, "copy"), new[] { "x\\a2.txt", "b2.txt" }, false, true);
            Assert.Equal("alpha", files.ReadAllText(files.CombinePath(root, "copy", "x", "a2.txt")));

            var zip = files.CombinePath(root, "src.zip");
            files.CreateZipFile(source, zip);
            var extracted = files.CombinePath(root, "out");
            files.ExtractZipFile(zip, extracted, false);
            Assert.Equal("beta", files.ReadAllText(files.CombinePath(extracted, "sub", "b.txt")));

            files.DeleteFile(files.CombinePath(extracted, "a.txt"));
            Assert.False(files.FileExists(files.CombinePath(extracted, "a.txt")));
            // The recursive ** mask lists the sub folder and sub/b.txt, whose Name is just b.txt,
            // so the sorted names are b.txt and sub now that a.txt is deleted.
            var listing = files.GetFileSystemInfos(extracted, new MaskingContext(new[] { "**" }, null));
            Assert.Equal(new[] { "b.txt", "sub" }, listing.Select(i => i.Name).OrderBy(n => n));
            // A Size of 4 is the byte length of "beta".
            Assert.Equal(4, ((SlimFileInfo)listing.Single(i => i.Name == "b.txt")).Size);
            Assert.IsType<SlimDirectoryInfo>(listing.Single(i => i.Name == "sub"));
        }
    }
}
