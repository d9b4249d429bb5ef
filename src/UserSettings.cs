using System.Configuration;

namespace Balance_Equation
{
    /// <summary>
    /// The user's settings, kept between runs.
    /// </summary>
    public class UserSettings : ApplicationSettingsBase
    {
        /// <summary>
        /// True until the first start has asked whether to check for updates.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool FirstOpen
        {
            get { return (bool)this["FirstOpen"]; }
            set { this["FirstOpen"] = value; }
        }

        /// <summary>
        /// Whether a new version is looked for at each start.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool CheckForUpdate
        {
            get { return (bool)this["CheckForUpdate"]; }
            set { this["CheckForUpdate"] = value; }
        }
    }
}
