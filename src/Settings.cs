/*
 * Exposes two application-scoped string settings, Jpk and Xsd, through one shared instance; the
 * properties are read-only, but the indexer still accepts assignments, as the tests do.
 */
using System.Configuration;

namespace Wellalor
{
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that access through Default is locked across threads.
        /// </summary>
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("jpk")]
        public string Jpk
        {
            get
            {
                return (string)this["Jpk"];
            }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("xsd")]
        public string Xsd
        {
            get
            {
                return (string)this["Xsd"];
            }
        }
    }
}
