namespace ConfiguratorV2.Properties
{
    /// <summary>
    /// User settings of the program: the last serial port chosen.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSetting()]
        [global::System.Configuration.DefaultSettingValue("")]
        public string LastPortUsed
        {
            get { return (string)this["LastPortUsed"]; }
            set { this["LastPortUsed"] = value; }
        }
    }
}
