using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using CALVETIX.Shared;
namespace CALVETIX.IPEmotion.Base {
    /// <summary>
    /// specifier for the user-levels
    /// </summary>
    public enum UserLevel
    { [Description("Level 0")] Level0,
        [Description("Level 1")] Level1,
        [Description("Level 2")] Level2,
        [Description("Level 3")] Level3 };

    /// <summary>
    /// represents a possible user for the HBA
    /// as administrator, you are able to log in and so activate and deactivate login to the application
    /// most of the users works are linked to other classes
    /// </summary>
    public class User
    {
        #region Members
        // username
        private string username;
        // password
        private string password;
        // salted hash of the password, as the settings keep it
        private string passwordHash;
        // admin is able to change user settings in the HBA configuration window
        private bool canConfigurate;
        private bool canViewConfigurate;
        private bool canModifyStatus; 
        private bool canEditUserAdministration; // hba users dialog
        // user-level
        private UserLevel level;
        // internal information to show if the user is at the moment logged in or not
        private bool active;
        #endregion Members

        public event System.EventHandler UserChanged;

        public void FireUserChanged() {
            if (UserChanged != null) {
                UserChanged(null, new System.EventArgs());
            }
        }

        public string Username {
            get { return username; }
            set { username = value; FireUserChanged(); }
        }
        public string Password {
            get { return password; }
            set { password = value; passwordHash = null; FireUserChanged(); }
        }
        /// <summary>
        /// salted hash of the password, as the settings keep it
        /// </summary>
        public string PasswordHash {
            get { return passwordHash ?? (passwordHash = HashPassword(password, NewSalt())); }
            set { passwordHash = value; password = ""; }
        }
        /// <summary>
        /// returns whether the given password is the password of this user
        /// </summary>
        public bool CheckPassword(string candidate) {
            if (passwordHash == null) {
                return password == candidate;
            }
            string[] parts = passwordHash.Split(':');
            return parts.Length == 2 && HashPassword(candidate, Convert.FromBase64String(parts[0])) == passwordHash;
        }
        private static byte[] NewSalt() {
            byte[] salt = new byte[16];
            using (var random = RandomNumberGenerator.Create()) {
                random.GetBytes(salt);
            }
            return salt;
        }
        private static string HashPassword(string text, byte[] salt) {
            using (var pbkdf2 = new Rfc2898DeriveBytes(text, salt, 10000, HashAlgorithmName.SHA256)) {
                return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
            }
        }
        public bool CanConfigurate {
            get { return canConfigurate; }
            set { canConfigurate = value; FireUserChanged(); }
        }
        public bool CanViewConfigurate {
            get { return canViewConfigurate; }
            set { canViewConfigurate = value; FireUserChanged(); }
        }
        public bool CanModifyStatus {
            get { return canModifyStatus; }
            set { canModifyStatus = value; FireUserChanged(); }
        }
        public bool CanEditUserAdministration {
            get { return canEditUserAdministration; }
            set { canEditUserAdministration = value; FireUserChanged(); }
        }
        public UserLevel Level {
            get { return level; }
            set { level = value; FireUserChanged(); }
        }
        public int LevelAsInt {
            get { return (int)level; }
            set { level = (UserLevel)value; FireUserChanged(); }
        }
        public string LevelAsString {
            get { return GetLevelDescription(level); }
            set { 
                var text = value;
                var last = text[text.Length - 1].ToString();
                var levelVal = int.Parse(last);
                level = (UserLevel)levelVal; 
                FireUserChanged(); 
            }
        }
        public bool Active {
            get { return active; }
            set { active = value; FireUserChanged(); }
        }
        /// <summary>
        /// the creation of the user
        /// </summary>
        public User()
        {
            password = "";
        }
        /// <summary>
        /// Deprecated. Konstruktor ohne View-Konfigurationsberechtigungangaben.
        /// Beim Konstruieren wird wie bisher das Konfigurations-Recht
        /// zusätzlich als View-Konfigurations-Recht gesetzt.
        /// Diesen Konstruktor bitte nicht mehr verwenden!
        /// </summary>
        [System.Obsolete("Bitte neuen Konstruktor verwenden, da dieser nicht das Anpassen von View-Konfigurationen als Paramter besitzt")]
        public User(string username, string password, UserLevel level, bool canConfigurate, bool canModifyStatus, bool canEditUserAdministration, bool active) {
            this.username = username;
            this.password = password;
            this.level = level;
            this.canConfigurate = canConfigurate;
            this.canViewConfigurate = canConfigurate;
            this.canModifyStatus = canModifyStatus;
            this.canEditUserAdministration = canEditUserAdministration;
            this.active = active;
        }
        /// <summary>
        /// Benutzer mit Feinheiten für Konfiguration und View-Konfig.
        /// </summary>
        public User(string username, string password, UserLevel level, bool canConfigurate, bool canViewConfigurate, bool canModifyStatus, bool canEditUserAdministration, bool active)
        {
            this.username = username;
            this.password = password;
            this.level = level;
            this.canConfigurate = canConfigurate;
            this.canViewConfigurate = canViewConfigurate;
            this.canModifyStatus = canModifyStatus;
            this.canEditUserAdministration = canEditUserAdministration;
            this.active = active;
        }

        public User(User user)
        {
            CopyFromUser(user);
        }
        /// <summary>
        /// returns the resource string for a leve
        /// </summary>
        public static string GetLevelDescription(UserLevel value)
        {
            return string.Format(Properties.Resources.USER_ADMINISTRATION_USER_LEVEL, (int)value);
        }
        /// <summary>
        /// adds the current identity to a settings object
        /// </summary>
        /// <param name="settings">the settings in which the user should be appended</param>
        public void AppendUserToSettings(CommonSettings settings)
        {
            var userSetting = settings.MakeGroupNode(settings.SettingsRootNode, "user");
            settings.MakeEntry(userSetting, "name", username);
            settings.MakeEntry(userSetting, "passwordHash", PasswordHash);
            settings.MakeEntry(userSetting, "level", (int)level);
            settings.MakeEntry(userSetting, "configuration", canConfigurate);
            settings.MakeEntry(userSetting, "viewConfiguration", canViewConfigurate);
            settings.MakeEntry(userSetting, "modifyStatus", canModifyStatus);
            settings.MakeEntry(userSetting, "admin", canEditUserAdministration);
            settings.MakeEntry(userSetting, "active", active);
        }

        /// <summary>
        /// copies a user
        /// </summary>
        /// <param name="newUser"></param>
        public void CopyFromUser(User newUser) {
            Username = newUser.Username;
            Password = newUser.Password;
            passwordHash = newUser.passwordHash;
            CanConfigurate = newUser.CanConfigurate;
            CanViewConfigurate = newUser.CanViewConfigurate;
            canModifyStatus = newUser.CanModifyStatus;
            LevelAsInt = newUser.LevelAsInt;
            canEditUserAdministration = newUser.CanEditUserAdministration;
            active = newUser.Active;
        }
    }
}
