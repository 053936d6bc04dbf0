using System;
using System.IO;
using System.Linq;
using CALVETIX.IPEmotion.Acquisition;
using CALVETIX.IPEmotion.Acquisition.MalPool;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.MalPool
{
    [Collection("ApplicationSettings")]
    public class PlugInOrderTests
    {
        /// <summary>
        /// The Lite edition keeps the first plug-in folder in name order active, also where the
        /// file system lists the folders otherwise (folders are made until it does, in creation
        /// order one time and reversed the next, as file systems list by creation or name hash).
        /// </summary>
        [Fact]
        public void FirstPlugInFolderInNameOrderStaysActive()
        {
            TestWorkspace.Open();
            string pool = Settings.MalDatabasePath;
            string[] names = null;
            for (int attempt = 0; attempt < 64 && (names == null || new DirectoryInfo(pool).GetDirectories()[0].Name == names[0]); attempt++)
            {
                if (Directory.Exists(pool))
                    Directory.Delete(pool, true);
                names = new[] { "A" + attempt, "B" + attempt };
                foreach (string name in attempt % 2 == 0 ? names : Enumerable.Reverse(names))
                    Directory.CreateDirectory(pool + name);
            }
            Assert.NotEqual(names[0], new DirectoryInfo(pool).GetDirectories()[0].Name);
            string first = PlugInFiles.Write(pool + names[0], "8DTA", "FIRST");
            PlugInFiles.Write(pool + names[1], "8DTA", "SECOND");
            File.Delete(Settings.MalFileName);

            AcquisitionWorkspace workspace = new AcquisitionWorkspace();
            workspace.InitMalSetup(true, true);

            Assert.Equal(first, workspace.MalSetup.ConnectionList.Cast<MalConnection>().Single(c => c.Active).TypeId);
        }
    }
}
