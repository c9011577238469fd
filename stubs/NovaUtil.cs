// Stand-in for the maker's printer settings and for the message to other running copies, neither
// of which is here: it keeps the active profiles in memory and tells listeners in this process.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace NovaPDFComponent
{
    public class NovaUtil
    {
        public static readonly NovaUtil Instance = new NovaUtil();

        private static readonly Dictionary<string, string> printersPublicActiveProfile = new Dictionary<string, string>();
        private static string localActiveProfile;

        /// <summary>
        /// Raised by BroadcastChangedActiveMessage.
        /// </summary>
        public event EventHandler ChangedActiveMessage;

        /// <summary>
        /// A null profileId means the printers use default settings.
        /// </summary>
        public static void UpdatePrintersPublicActiveProfile(Collection<string> printers, string profileId)
        {
            foreach (string printer in printers)
            {
                printersPublicActiveProfile[printer] = profileId;
            }
        }

        public static void ReplaceLocalActiveProfile(string profileId)
        {
            localActiveProfile = profileId;
        }

        public void BroadcastChangedActiveMessage()
        {
            ChangedActiveMessage?.Invoke(this, EventArgs.Empty);
        }
    }
}
