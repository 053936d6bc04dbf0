/*
 * Tests the base services of the application against the test workspace. These are settings with
 * their change event and file, user administration with login and saved users, cloud drive
 * settings, and the cleanup of a raw-data backup folder. Each settings test opens the workspace
 * first. The ApplicationSettings collection keeps these tests from running in parallel with others
 * that use the same files. The backup tests read their results through WaitForFiles, because the
 * cleanup runs on a thread of its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using CALVETIX.IPEmotion.Base;
using CALVETIX.Shared;
using CALVETIX.Tests.Shared;
using Xunit;

namespace CALVETIX.Tests.Base
{
    [Collection("ApplicationSettings")]
    public class BaseJobsTests
    {
        [Fact]
        public void SettingsOpenChangeAndClose()
        {
            TestWorkspace.Open();
            Settings.Open();
            // The expected model version is packed with shifts: 2 << 16 | 1 << 8 = 0x020100.
            Assert.Equal(2 << 16 | 1 << 8, Settings.ModelVersion);

            string changed = null;
            // The handler records the group and tag of the change, as "group/tag".
            SettingsChangedEventHandler handler = (sender, e) => changed = e.GroupName + "/" + e.TagName;
            Settings.SettingsChanged += handler;
            // Toggling the value makes it a real change, whatever value was stored before.
            Settings.AutoAdministration = !Settings.AutoAdministration;
            // Removing the handler keeps later settings changes from writing into the captured
            // variable.
            Settings.SettingsChanged -= handler;
            Assert.Equal("CommonSettings/" + Settings.NODE_NAME_AUTO_ADMINISTRATION, changed);

            Settings.Close();
            var saved = new CommonSettings();
            saved.Load(ApplicationSettings.SettingsFile);
            // Close writes the settings file. The opposite value is passed as the default, so the
            // check passes only if the entry was stored and not defaulted.
            Assert.Equal(Settings.AutoAdministration, saved.GetBoolEntry("CommonSettings", Settings.NODE_NAME_AUTO_ADMINISTRATION, !Settings.AutoAdministration));
        }

        [Fact]
        public void UsersAreAddedLoggedInOutAndRemoved()
        {
            TestWorkspace.Open();
            UserAdministration.LoadUserAdministration();
            Assert.True(UserAdministration.AddUser(new User("Tester", "pw", UserLevel.Level1, false, false, false, false, true)));
            // A second user with the same name is refused, even with another password.
            Assert.False(UserAdministration.AddUser(new User("Tester", "other", UserLevel.Level1, false, false, false, false, true)));
            UserAdministration.SaveUserAdministration();
            var saved = new CommonSettings();
            UserAdministration.UserList.Find(u => u.Username == "Tester").AppendUserToSettings(saved);
            // The settings entry of the user must not hold the plain password as element text.
            Assert.DoesNotContain(">pw<", saved.SettingsRootNode.OuterXml);
            // The logins below run against the list reloaded from the saved data.
            UserAdministration.LoadUserAdministration();

            // A wrong password throws instead of returning false.
            Assert.Throws<UserAdministration.UserAdministrationException>(() => UserAdministration.LoginUser("Tester", "wrong"));
            Assert.True(UserAdministration.LoginUser("Tester", "pw"));
            Assert.Equal("Tester", UserAdministration.CurrentUser.Username);
            UserAdministration.LogoutUser();
            // After logout, CurrentUser is the shared NoUser object and not null.
            Assert.Same(UserAdministration.NoUser, UserAdministration.CurrentUser);

            UserAdministration.RemoveUser(UserAdministration.UserList.FindIndex(u => u.Username == "Tester"));
            UserAdministration.SaveUserAdministration();
            UserAdministration.LoadUserAdministration();
            // After removal, save and reload, a login with the removed name throws.
            Assert.Throws<UserAdministration.UserAdministrationException>(() => UserAdministration.LoginUser("Tester", "pw"));
        }

        [Fact]
        public void CloudSettingsAreSavedAndLoaded()
        {
            TestWorkspace.Open();
            var settings = new CloudSettings();
            settings.NetDrives.Add(new NetDrive { DisplayName = "Share", IsActive = true, NetworkLink = @"\\server\data", UserId = "me", Password = "secret", MappedDrive = "F:" });
            settings.Save();

            var loaded = new CloudSettings();
            loaded.Load();
            NetDrive drive = Assert.Single(loaded.NetDrives);
            Assert.Equal(new object[] { "Share", true, @"\\server\data", "me", "secret", "F:" },
                         new object[] { drive.DisplayName, drive.IsActive, drive.NetworkLink, drive.UserId, drive.Password, drive.MappedDrive });
            // Loading gives back the password, yet the stored file must not contain it as plain
            // text.
            Assert.DoesNotContain("secret", File.ReadAllText(ApplicationSettings.ApplicationDataPath + "CloudSettings.xml"));
        }

        [Theory]
        [InlineData(2, 0, new[] { "c.IRD", "d.IRD" })]
        [InlineData(null, 1, new[] { "d.IRD" })]
        [InlineData(0, 0, new[] { "d.IRD" })]
        public void RawDataBackupKeepsItsLimits(int? maxCount, int maxAgeDays, string[] kept)
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            string[] names = { "a", "b", "c", "d" };
            for (int i = 0; i < names.Length; i++)
            {
                string file = Path.Combine(folder, names[i] + ".IRD");
                File.WriteAllText(file, names[i]);
                File.WriteAllText(Path.Combine(folder, names[i] + ".dat"), names[i]);
                // The files a to d get write times 5, 4, 3 and 2 days back; d is then set to now,
                // which makes it the newest.
                File.SetLastWriteTime(file, DateTime.Now.AddDays(i - 5));
            }
            File.SetLastWriteTime(Path.Combine(folder, "d.IRD"), DateTime.Now);

            // A maxAgeDays of 0 passes no age limit. A count of 2 keeps the newest two, c and d.
            // An age of 1 day leaves only d young enough. A count of 0 with no age limit leaves
            // only d.
            RawDataBackupDirectoryController.Init(folder, null, null, maxAgeDays > 0 ? TimeSpan.FromDays(maxAgeDays) : null, maxCount, 1, TimeSpan.Zero);
            Assert.Equal(kept, WaitForFiles(folder, "*.IRD", kept.Length));
            // Each kept .IRD keeps its .dat partner and every other pair is removed, so the folder
            // holds twice as many files as kept.
            Assert.Equal(kept.Length * 2, Directory.GetFiles(folder).Length);
        }

        [Fact]
        public void RawDataBackupKeepsARecordingWhoseNameStartsWithTheDeletedOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            foreach (string name in new[] { "run", "run2" })
            {
                File.WriteAllText(Path.Combine(folder, name + ".dat"), name);
                File.WriteAllText(Path.Combine(folder, name + ".IRD"), name);
            }
            // run.IRD is made a day older, so with a count of 1 the run recording goes; run2
            // starts with the same name but must keep both of its files.
            File.SetLastWriteTime(Path.Combine(folder, "run.IRD"), DateTime.Now.AddDays(-1));

            RawDataBackupDirectoryController.Init(folder, null, null, null, 1, 1, TimeSpan.Zero);
            Assert.Equal(new[] { "run2.IRD", "run2.dat" }, WaitForFiles(folder, "*", 2));
        }

        // The backup cleans up on its own thread: waits up to 5 s until count files match pattern,
        // then gives their names in ordinal order.
        private static string[] WaitForFiles(string folder, string pattern, int count)
        {
            string[] left = null;
            for (int wait = 0; wait < 100 && (left == null || left.Length != count); wait++)
            {
                Thread.Sleep(50);
                // Ordinal ordering makes the result comparable with the expected arrays, whatever
                // order the file system lists.
                left = Directory.GetFiles(folder, pattern).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).ToArray();
            }
            return left;
        }
    }
}
