using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The tests set process-wide environment variables, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace com.quavanex.alsavel.codegen.Infra.Tests
{
    /// <summary>
    /// Folders of the repository, and scratch folders the tests write into.
    /// </summary>
    internal static class Folders
    {
        public static readonly string Repository = Path.GetDirectoryName(Path.GetDirectoryName(SourceFile()));

        public static readonly string Catalogs = Path.Combine(Repository, "src", "resources", "msgcatalog");

        private static string SourceFile([CallerFilePath] string iPath = "")
        {
            return iPath;
        }

        public static string NewScratch()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Writes the catalog into a new folder listed in CATMsgCatalogPath after the shipped catalogs.
        /// </summary>
        public static string WriteCatalog(string iName, string iContent)
        {
            string folder = NewScratch();
            Environment.SetEnvironmentVariable("CATMsgCatalogPath", Catalogs + ";" + folder);
            string file = Path.Combine(folder, iName + ".CATNls");
            File.WriteAllText(file, iContent);
            return file;
        }
    }
}
