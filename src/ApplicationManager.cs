/*
 * Lazily builds one instance holding three settings parsed from appSettings; later GetInstance
 * calls return it without rereading the configuration.
 */
using System.Configuration;

namespace allaVio.net
{
    /// <summary>
    /// The program's settings, read once from the appSettings of FormEditor.exe.config.
    /// </summary>
    public class ApplicationManager
    {
        private static ApplicationManager _instance;

        private ApplicationManager()
        {
            // int.Parse and bool.Parse throw when a key is missing or malformed, so GetInstance
            // throws and _instance stays null, letting the next call try again.
            DefaultZoom = int.Parse(ConfigurationManager.AppSettings["DefaultZoom"]);
            WarnExpiry = bool.Parse(ConfigurationManager.AppSettings["WarnExpiry"]);
            ExpiryDayCount = int.Parse(ConfigurationManager.AppSettings["ExpiryDayCount"]);
        }

        public static ApplicationManager GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ApplicationManager();
            }
            return _instance;
        }

        public int DefaultZoom { get; private set; }
        public bool WarnExpiry { get; private set; }
        public int ExpiryDayCount { get; private set; }
    }
}
