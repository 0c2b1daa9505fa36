/*
 * Per-user settings built on ApplicationSettingsBase, holding the last network interface and
 * project as strings that default to empty. Default is the shared instance, and changed values are
 * written only when Save is called on it.
 */
using System.Configuration;

namespace Sienna
{
    // user file: network interface and project of the last session
    internal sealed class UserSettings : ApplicationSettingsBase
    {
        public static readonly UserSettings Default = new UserSettings();

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string NetworkInterface
        {
            get { return (string)this["NetworkInterface"]; }
            set { this["NetworkInterface"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string CurrentProject
        {
            get { return (string)this["CurrentProject"]; }
            set { this["CurrentProject"] = value; }
        }
    }
}
