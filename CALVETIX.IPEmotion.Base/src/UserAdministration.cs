using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Threading;
using Ionic.Zip;
using System.Diagnostics;
using CALVETIX.Shared.Base.ErrorHandling;
using CALVETIX.Shared;
using CALVETIX.IPEmotion.Base.Properties;

namespace CALVETIX.IPEmotion.Base
{
	/// <summary>
	/// User administration, reading and writing the user list and logging users in and out.
	/// </summary>
	public static class UserAdministration
	{
		const int DEFAULT_WAITTIME = 5000;

		/// <summary>
		/// Exception for the user administration.
		/// </summary>
		public class UserAdministrationException : Exception
		{
			/// <summary>
			/// Constructor
			/// </summary>
			public UserAdministrationException()
				: base()
			{ } // end UserAdministration.UserAdministrationException constructor


			/// <summary>
			/// Constructor with Message.
			/// </summary>
			/// <param name="message">Error message</param>
			public UserAdministrationException(string message)
				: base(message)
			{ } // end UserAdministration.UserAdministrationException constructor


			/// <summary>
			/// Constructor with error message and InnerException.
			/// </summary>
			/// <param name="message">Error message</param>
			/// <param name="innerException">Inner exception</param>
			public UserAdministrationException(string message, Exception innerException)
				: base(message, innerException)
			{ } // end UserAdministration.UserAdministrationException constructor

		} // end UserAdministration.UserAdministrationException

#region private members

		/// <summary>
		/// In user administration if you want to delete all user and use IPEmotion as usual.
		/// You should select user "nouser" as a User and save this setting.
		/// "nouser" has no administration rights and IPEmotion will not secured.
		/// </summary>
		private static readonly User noUser = new User("nouser", "", UserLevel.Level0, false, false, false, false, true);

		/// <summary>
		/// In user administration if you won't to edit user administration
		/// you should select "fulluser" to get administration rights and you can edit every thing back.
		/// </summary>
		private static readonly User fullUser = new User("fullUser", "", UserLevel.Level3, true, true, true, true, true);

		/// <summary>
		/// password for user administration file.
		/// </summary>
		private const string userAdministrationZipPassword = "<ZIP_PASSWORD>";

		/// <summary>
		/// user administration list.
		/// </summary>
		private static List<User> userList = new List<User>();

		/// <summary>
		/// backup for canceling activities in frmUserAdministraion.
		/// </summary>
		private static List<User> userListWorkingCopy = new List<User>();

		/// <summary>
		/// current user.
		/// </summary>
		private static User currentUser = noUser;

		/// <summary>
		/// notify me if canceling activities in frmUserAdministraion.
		/// </summary>
		private static bool isChanged;

		/// <summary>
		/// version info of src/xml/UserAdministration.xml
		/// </summary>
		private static readonly int version = 3;

		/// <summary>
		/// path of UserAdministration.zip
		/// </summary>
		private static string zipPath = ApplicationSettings.ApplicationDataPath + "UserAdministration.zip";

#endregion private members

#region interface

		/// <summary>
		/// Log on user.
		/// </summary>
		/// <param name="username">User name.</param>
		/// <param name="password">Password.</param>
		/// <returns>return true if login win.</returns>
		public static bool LoginUser(string username, string password)
		{
			User user = null;
			string reason = "";

			foreach (User u in userList)
			{
				if (u.Username == username)
				{
					user = u;
					break;
				}
			}

			if (user != null)
			{
				if (!user.Active)
				{
					reason = Resources.USER_ADMINISTRATION_ACCOUNT_NOT_ACTIVE;
				}
				else if (!user.CheckPassword(password))
				{
					reason = Resources.USER_ADMINISTRATION_PASSWORD_WRONG;
				}
			}
			else
			{
				reason = String.Format(Resources.USER_ADMINISTRATION_USER_NOT_FOUND, username);
			}

			if (String.IsNullOrEmpty(reason))
			{
				currentUser = user;
				FireUserLoggedIn();
				LogMessage message
						= new LogMessage(
							DateTime.Now,
							MessageType.MessageWithImpactOnTest,
							String.Format(Resources.USER_ADMINISTRATION_USER_LOGGED_IN,CurrentUser.Username),
							Resources.UserAdministration);
				LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, message);
				IpeTrace.Trace(IpeTrace.Severity.Detail, IpeTrace.Filter.OutputWindow, "SYSTEM",
					String.Format(Resources.USER_ADMINISTRATION_USER_LOGGED_IN,CurrentUser.Username));
				LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, message);
				return true;
			}
			else
			{
				throw new UserAdministrationException(reason);
			}
		} // end UserAdministration.LoginUser

		/// <summary>
		/// backup user list for frmUserAdministraion.
		/// </summary>
		public static List<User> UserList
		{ // end UserAdministration.UserList getter
			get { return userListWorkingCopy; }
			
		} // end UserAdministration.UserList getter

		/// <summary>
		/// use UserAdministration.UserList as a source for DataGridView.
		/// </summary>
		public static Object DataSource
		{ // end UserAdministration.DataSource getter
			get
			{
				Backup();
				return userListWorkingCopy;
			}

		} // end UserAdministration.DataSource getter

		/// <summary>
		/// Returns true if user administration contains any active User with user administration rights.
		/// </summary>
		public static bool IsUserAdministrationEnabled
		{ // end UserAdministration.IsUserAdministrationEnable getter
			get
			{
				foreach (User user in userList)
				{
					// at least One user should be active and be able to edit user administraion.
					if (user.Active && user.CanEditUserAdministration)
					{
						return true;
					}
				}
				return false;
			}
		} // end UserAdministration.IsUserAdministrationEnable getter

		/// <summary>
		/// Event fires after login
		/// </summary>
		public static event EventHandler UserLoggedIn;

		private static void FireUserLoggedIn()
		{
			if (UserLoggedIn != null)
			{
				UserLoggedIn(null, new EventArgs());
			}
		}


		/// <summary>
		/// Event fires after logout
		/// </summary>
		public static event EventHandler UserLoggedOut;

		private static void FireUserLoggedOut()
		{
			if (UserLoggedOut != null)
			{
				UserLoggedOut(null, new EventArgs());
			}
		}


		/// <summary>
		/// Event fires after user admuinistration is turned of
		/// (Admin deletes last entry with admin role)
		/// </summary>
		public static event EventHandler UserAdministrationOff;

		private static void FireUserAdministrationOff()
		{
			if (UserAdministrationOff != null)
			{
				UserAdministrationOff(null, new EventArgs());
			}
		}


		/// <summary>
		/// Event fires after user administration is enabled again
		/// (Admin adds first entry with admin role)
		/// </summary>
		public static event EventHandler UserAdministrationOn;

		private static void FireUserAdministrationOn()
		{
			if (UserAdministrationOn != null)
			{
				UserAdministrationOn(null, new EventArgs());
			}
		}

		/// <summary>
		/// NoUser. If you want to block without User/PassWord you should use it.
		/// </summary>
		public static User NoUser
		{
			get { return noUser; }
		}

		/// <summary>
		/// FullUser. if you won't to edit user administration, you should use "fulluser" to get access.
		/// </summary>
		public static User FullUser
		{
			get { return fullUser; }
		}

		/// <summary>
		/// return current user.
		/// </summary>
		public static User CurrentUser
		{
			get { return currentUser; }
		}

		/// <summary>
		/// notify me if canceling activities in frmUserAdministraion.
		/// </summary>
		public static bool IsChanged
		{
			get { return isChanged; }
		}

		/// <summary>
		/// static constructor.
		/// </summary>
		static UserAdministration()
		{
			LoadUserAdministration();
		} // end UserAdministration static constructor

		/// <summary>
		/// check if file is locked
		/// </summary>
		/// <param name="filename"></param>
		/// <returns></returns>
		private static bool IsFileLocked(string filename)
		{
			FileStream stream = null;

			try
			{
				FileInfo file = new FileInfo(filename);
				stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
			}
			catch (IOException e)
			{
				if (e is FileNotFoundException)
					return false;
				else
					return true;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}

			return false;
		}

		/// <summary>
		/// load user administration, return it's version data
		/// </summary>
		/// <returns></returns>
		private static CommonSettings LoadFile()
		{
			CommonSettings _settings = null;
			ZipFile zip = null;
			bool locked = false;
			bool failed = false;

			try
			{
				locked = SafeAccess.Lock(DEFAULT_WAITTIME);
				if (locked && !IsFileLocked(zipPath))
				{
					_settings = new CommonSettings();
					zip = new ZipFile(zipPath);
					ZipEntry entry = zip["UserAdministration.xml"];
					zip.Password = userAdministrationZipPassword;

					string file = System.IO.Path.GetTempFileName();
					FileStream stream = System.IO.File.Create(file);
					entry.Extract(stream);
					stream.Close();

					_settings.Load(file);

					System.IO.File.Delete(file);
				}
			}
			catch (System.Exception)
			{
				failed = true;
			}
			finally
			{
				if (locked)
					SafeAccess.Unlock();

				if (!locked || failed)
				{
					// loading failed, keep the current user administration
					_settings = null;
				}
				else if (_settings == null)
				{
					// Default user administration
					_settings = SetDefaultUsers();
				}

				if (zip != null)
					zip.Dispose();
			}

			return _settings;
		}


		/// <summary>
		/// Load the user administration file.
		/// </summary>
		public static void LoadUserAdministration()
		{
			if (!CheckUserAdministration())
			{
				IpeTrace.Trace(IpeTrace.Severity.Detail, IpeTrace.Filter.OutputWindow, "SYSTEM",Resources.UserAdministration_Default_Created);
				CreateDefaultUserAdministration();
			}
			else
			{
				LoadSettingsFile();
			}
		}

		/// <summary>
		/// Loads the Settings from inside the UserAdministration.xml
		/// </summary>
		private static void LoadSettingsFile()
		{
			CommonSettings _settings = LoadFile();
			User user;

			// keep the current user list if the file could not be loaded
			if (_settings == null)
			{
				return;
			}

			// revice all user
			userList.Clear();
			foreach (XmlNode node in _settings.GetSubGroups(_settings.SettingsRootNode, "user"))
			{
				user = new User();
				user.Username = _settings.GetEntry(node, "name", "");
				user.Password = _settings.GetEntry(node, "password", "");
				string passwordHash = _settings.GetEntry(node, "passwordHash", "");
				if (passwordHash != "")
				{
					user.PasswordHash = passwordHash;
				}
				user.LevelAsInt = Int32.Parse(_settings.GetEntry(node, "level", "0"));
				user.CanModifyStatus = Convert.ToBoolean(_settings.GetEntry(node, "modifyStatus", "false"));
				user.CanConfigurate = Convert.ToBoolean(_settings.GetEntry(node, "configuration", "false"));
				user.CanViewConfigurate = Convert.ToBoolean(_settings.GetEntry(node, "viewConfiguration", user.CanConfigurate.ToString()));
				user.CanEditUserAdministration = Convert.ToBoolean(_settings.GetEntry(node, "admin", "false"));
				user.Active = Convert.ToBoolean(_settings.GetEntry(node, "active", "false"));
				userList.Add(user);
			}

			// without any active user with administration rights, the full user is used.
			if (!IsUserAdministrationEnabled)
			{
				currentUser = fullUser;
			}
			Backup();
		}


		/// <summary>
		/// Upgrade vaild user from backup.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		static void user_UserChanged(object sender, EventArgs e)
		{
			isChanged = true;
		}

		/// <summary>
		/// Save user administration file.
		/// </summary>
		public static void SaveUserAdministration()
		{
			if (isChanged)
			{
				CommonSettings _settings = new CommonSettings();
				userList.Clear();
				foreach (User user in userListWorkingCopy)
				{
					// load user table
					user.AppendUserToSettings(_settings);
					userList.Add(user);
				} // end loop
				userListWorkingCopy.Clear();

				string tempFileName = System.IO.Path.GetTempFileName();

				ZipFile zip = null;

				try
				{
					// delete the associated zip file if exit
					if (File.Exists(zipPath))
					{
						File.Delete(zipPath);
					}

					// creat an new zip file
					zip = new ZipFile(zipPath);

					// Add UserAdministration.xml to UserAdministration.zip
					_settings.Save(tempFileName, version);
					zip.Password = userAdministrationZipPassword;
					zip.Encryption = EncryptionAlgorithm.WinZipAes256;
					ZipEntry entry = zip.AddFile(tempFileName);
					entry.FileName = "UserAdministration.xml";
					zip.Save();
				}
				catch (Exception)
				{
					LogMessage message
						= new LogMessage(
							DateTime.Now,
							MessageType.MessageWithImpactOnMeasurement,
							Resources.USER_ADMINISTRATION_CANT_SAVED,
							Resources.UserAdministration);
					LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, message);
					isChanged = true;
					Backup();
					return;
				}
				finally
				{
					if (zip != null)
						zip.Dispose();
				}

				System.IO.File.Delete(tempFileName);

				if (!IsUserAdministrationEnabled)
				{
					if (currentUser != fullUser)
					{
						LogMessage message
						= new LogMessage(
							DateTime.Now,
							MessageType.MessageWithImpactOnTest,
							String.Format(Resources.USER_ADMINISTRATION_OFF, CurrentUser.Username),
							Resources.UserAdministration);
						LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, message);
						IpeTrace.Trace(IpeTrace.Severity.Detail, IpeTrace.Filter.OutputWindow, "SYSTEM",
							String.Format(Resources.USER_ADMINISTRATION_OFF, CurrentUser.Username));
						LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, message);
					}
					currentUser = fullUser;
					FireUserAdministrationOff();
				}
				else if ((currentUser == fullUser) && (IsUserAdministrationEnabled))
				{
					LogMessage message
						= new LogMessage(
							DateTime.Now,
							MessageType.MessageWithImpactOnTest,
							String.Format(Resources.USER_ADMINISTRATION_ON, CurrentUser.Username),
							Resources.UserAdministration);
					LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, message);
					IpeTrace.Trace(IpeTrace.Severity.Detail, IpeTrace.Filter.OutputWindow, "SYSTEM",
						String.Format(Resources.USER_ADMINISTRATION_ON, CurrentUser.Username));
					LogMessageHandler.AddMessage(MsgSink.MsgSinkTrace, message);
					LogoutUser();
					FireUserAdministrationOn();
				}
				
			}
			isChanged = false;
			Backup();
		}

		/// <summary>
		/// Save Default User Administration.
		/// </summary>
		public static void CreateDefaultUserAdministration()
		{
			string tempFile = null;

			try
			{
				ZipFile _zip = null;
				bool locked = false;
				tempFile = System.IO.Path.GetTempFileName();

				// gen tmp xml file
				CommonSettings _settings = SetDefaultUsers();
				_settings.Save(tempFile, version);

				try
				{
					locked = SafeAccess.Lock(DEFAULT_WAITTIME);
					if (locked)
					{
						if (File.Exists(zipPath))
						{
							File.Delete(zipPath);
						}

						// creat zip file
						if (!IsFileLocked(zipPath))
						{
							_zip = new ZipFile(zipPath);
							_zip.Encryption = EncryptionAlgorithm.WinZipAes256;
							_zip.Password = userAdministrationZipPassword;
							ZipEntry entry = _zip.AddFile(tempFile);
							entry.FileName = "UserAdministration.xml";
							_zip.Save();

							File.Delete(tempFile);
						}
					}
					else
					{
						isChanged = true;
					}

				}
				catch (Exception)
				{

				}
				finally
				{
					if (locked)
						SafeAccess.Unlock();

					if (_zip != null)
						_zip.Dispose();
				}

				LoadSettingsFile();
			}
			catch (IOException)
			{
				LogMessage message
					= new LogMessage(
						DateTime.Now,
						MessageType.MessageWithImpactOnMeasurement,
						Resources.USER_ADMINISTRATION_CANT_SAVED,
						Resources.UserAdministration);
				LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, message);
				isChanged = true;
			}
			catch (Exception)
			{

			}
			finally
			{
				// delete file
				try
				{
					if (!String.IsNullOrEmpty(tempFile))
					{
						if (File.Exists(tempFile))
							File.Delete(tempFile);
					}
				}
				catch (System.Exception)
				{

				}
			}

		}

		/// <summary>
		/// generate default user administration settings (administrator and user)
		/// </summary>
		/// <returns>Settings with the default users</returns>
		private static CommonSettings SetDefaultUsers()
		{
			CommonSettings _settings = new CommonSettings();

			// Admin
			User youRiseAdmin
				= new User(Resources.USER_ADMINISTRATION_ADMINISTRATOR, "", UserLevel.Level3,
					true, true, true, true, false);

			youRiseAdmin.AppendUserToSettings(_settings);

			// User
			User user
				= new User(Resources.USER_ADMINISTRATION_USER, "", UserLevel.Level1,
					false, false, false, false, false);

			user.AppendUserToSettings(_settings);
			return _settings;
		}


		/// <summary>
		/// Check user administration. Version and file contents
		/// </summary>
		/// <returns></returns>
		private static bool CheckUserAdministration()
		{
			ZipFile zip = null;

			try
			{
				// check if file exists
				if (!File.Exists(zipPath))
				{
					return false;
				}

				zip = new ZipFile(zipPath);
				zip.Password = userAdministrationZipPassword;

				// check file count
				if (zip.Count != 1)
				{
					return false;
				}

				// check contaings
				if (!zip.ContainsEntry("UserAdministration.xml"))
				{
					return false;
				}

				// check file size
				ZipEntry entry = zip["UserAdministration.xml"];

				if (entry.UncompressedSize < 316)
				{
					return false;
				}


				// load file
				string tempFileName = Path.GetTempFileName();
				FileStream stream = File.Create(tempFileName);
				entry.Extract(stream);
				stream.Close();
				CommonSettings _settings = new CommonSettings();
				_settings.Load(tempFileName);
				File.Delete(tempFileName);

				// check version
				if (_settings.GetVersion() != version)
				{
					return false;
				}

				return true;
			}
			catch (Exception)
			{
				return false;
			}
			finally
			{
				if (zip != null)
					zip.Dispose();
			}
		}

		/// <summary>
		/// click logout button to logout current user.
		/// </summary>
		public static void LogoutUser()
		{
			if ((currentUser != noUser) && (currentUser != fullUser))
			{
				LogMessage message
						= new LogMessage(
							DateTime.Now,
							MessageType.MessageWithImpactOnTest,
							String.Format(Resources.USER_ADMINISTRATION_USER_LOGGED_OUT,CurrentUser.Username),
							Resources.UserAdministration);
				LogMessageHandler.AddMessage(MsgSink.MsgSinkOutputWindow, message);
				IpeTrace.Trace(IpeTrace.Severity.Detail, IpeTrace.Filter.OutputWindow, "SYSTEM",
					String.Format(Resources.USER_ADMINISTRATION_USER_LOGGED_OUT,CurrentUser.Username));
			}
			currentUser = noUser;
			FireUserLoggedOut();
		}

		/// <summary>
		/// add new User to userListWorkingCopy.
		/// </summary>
		/// <param name="user"></param>
		/// <returns></returns>
		public static bool AddUser(User user)
		{
			if (!CheckDuplicatedUsername(user.Username))
			{
				userListWorkingCopy.Add(user);
				isChanged = true;
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// remove a User from userListWorkingCopy.
		/// </summary>
		/// <param name="index">item of list (userListWorkingCopy).</param>
		public static void RemoveUser(int index)
		{
			if (userListWorkingCopy[index].CanEditUserAdministration)
				return;
			userListWorkingCopy.RemoveAt(index);
			// have to change userlist.
			isChanged = true;

		}

		/// <summary>
		/// Toggle the status of the user (active or disabled).
		/// </summary>
		/// <param name="index">item of list (userListWorkingCopy)
		///						that has to be toggled as active/inactive .</param>
		public static void SwitchActiveUser(int index)
		{
			userListWorkingCopy[index].Active = !userListWorkingCopy[index].Active;
			// have to change userlist.
			isChanged = true;
		}


		/// <summary>
		/// Returns if the current user has the right output level.
		/// </summary>
		/// <param name="outputLevel">Output level to check.</param>
		/// <returns>Return true, if the current user has the right output level.</returns>
		public static bool HasChannelOutputLevel(int outputLevel)
		{
			if (!IsUserAdministrationEnabled)
				return true;

			if (currentUser.LevelAsInt < outputLevel)
				return false;
			else
				return true;
		}


#endregion interface

#region private functions

		/// <summary>
		/// make backup
		/// </summary>
		/// <returns></returns>
		private static void Backup()
		{
			userListWorkingCopy.Clear();
			foreach (User user in userList)
			{
				User workingcUser = new User(user);
				userListWorkingCopy.Add(workingcUser);
				workingcUser.UserChanged += new EventHandler(user_UserChanged);
			}
		}
#endregion private functions


		/// <summary>
		/// Returns if a user with the same name always exist.
		/// </summary>
		/// <param name="username">Username to check.</param>
		/// <param name="index">Index of the user to skip, -1 for none.</param>
		/// <returns>Return true, if a user with the same name always exist.</returns>
		public static bool CheckDuplicatedUsername(string username, int index = -1)
		{
			int currIndex = 0;
			foreach (User user in userListWorkingCopy)
			{
                if (user.Username == username && currIndex != index)
				{
					return true;
				}
				currIndex++;
			}
			return false;
		}

	}
}
