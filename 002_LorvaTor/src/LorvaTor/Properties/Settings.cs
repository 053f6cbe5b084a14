/*
 * Typed wrappers over the user-scoped settings store: each property reads or writes one named
 * entry and falls back to its declared default (COM1, 9600, N,8,1) until a changed value is saved.
 */
namespace LorvaTor.Properties
{
    /// <summary>
    /// User settings of FormWdSetup: the port, baud rate and format it opens with. Save() keeps
    /// them for the next start.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the one instance so that access from several threads is serialized;
        /// every caller shares this object through Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("COM1")]
        public string ComPortName
        {
            get
            {
                return ((string)(this["ComPortName"]));
            }
            set
            {
                this["ComPortName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9600")]
        public int ComBaudRate
        {
            get
            {
                return ((int)(this["ComBaudRate"]));
            }
            set
            {
                this["ComBaudRate"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("N,8,1")]
        public string ComFormat
        {
            get
            {
                return ((string)(this["ComFormat"]));
            }
            set
            {
                this["ComFormat"] = value;
            }
        }
    }
}
