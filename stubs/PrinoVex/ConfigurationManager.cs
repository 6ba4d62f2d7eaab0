// Stand-in for the maker's library PrinoVex (class ConfigurationManager), which can't be had: the program's
// settings, read from the appSettings of its configuration file.

namespace PrinoVex
{
    public static class ConfigurationManager
    {
        public static string Brand { get { return Setting("Brand"); } }
        public static string Title { get { return Setting("Title"); } }
        public static string AppVersion { get { return Setting("AppVersion"); } }
        public static string OnlineSupportSite { get { return Setting("OnlineSupportSite"); } }
        public static string BuyOnlineSite { get { return Setting("BuyOnlineSite"); } }
        public static string HelpFile { get { return Setting("HelpFile"); } }

        private static string Setting(string p_strName)
        {
            return System.Configuration.ConfigurationManager.AppSettings[p_strName];
        }
    }
}
