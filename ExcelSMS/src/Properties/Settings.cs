using System.Collections.Specialized;
using System.Configuration;

namespace ExcelSMS.Properties
{
    /// <summary>
    /// Settings of this part: the groups saved by the group dialog, and the SMS service's
    /// address.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        public StringCollection GroupNames
        {
            get { return (StringCollection)this["GroupNames"]; }
            set { this["GroupNames"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("http://127.0.0.1:8085/sms/")]
        public string ServiceUrl
        {
            get { return (string)this["ServiceUrl"]; }
        }
    }
}
