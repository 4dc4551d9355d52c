namespace ValsaVex.Properties
{
    /// <summary>
    /// The program's settings, in the applicationSettings section of its configuration file.
    /// </summary>
    internal sealed class Settings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly Settings DefaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return DefaultInstance; }
        }

        /// <summary>
        /// The unit's TCP port when /ipaddress gives none.
        /// </summary>
        [System.Configuration.ApplicationScopedSetting]
        [System.Configuration.DefaultSettingValue("50000")]
        public int DefaultTCPPort
        {
            get { return (int)this["DefaultTCPPort"]; }
        }
    }
}
