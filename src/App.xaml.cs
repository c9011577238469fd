/*
 * Loads settings from the application config into static fields when the type is first used. On
 * startup it stores the application resources in a static field, shows the export window modally,
 * and shuts down once that window closes.
 */
using System.Configuration;
using System.Reflection;
using System.Windows;

namespace ProfileManager
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The application's own resources, read by the windows and converters by key.
        /// </summary>
        public static ResourceDictionary _resources;
        public static string MajorVersion = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
        public static string OEMID = ConfigurationManager.AppSettings["OEMID"];
        public static string Port = ConfigurationManager.AppSettings["Port"];
        public static string RemoteAddress = ConfigurationManager.AppSettings["RemoteAddress"];
        /// <summary>
        /// bool.Parse throws if VendorMode is missing or is anything other than true or false, in
        /// any case.
        /// </summary>
        public static bool VendorMode = bool.Parse(ConfigurationManager.AppSettings["VendorMode"]);

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Set before any window opens, so that lookups by key already find it.
            _resources = Resources;

            new ExportProfilesWindow(null).ShowDialog();
            // ShowDialog returns only after the window closes, so this ends the application right
            // after.
            Shutdown();
        }
    }
}
