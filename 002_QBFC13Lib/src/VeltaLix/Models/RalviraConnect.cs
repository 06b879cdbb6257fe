/*
 * Holds one lazily created SDK controller for the process together with a static login flag.
 * EnsureConnectedToRalvira connects with the given credentials and counts a non-null account list
 * as a successful login.
 */
using Ralvira;
using Microsoft.Win32;

namespace VeltaLix.Models
{
    public abstract class RalviraConnect : RalviraSDKController
    {
        public static bool IsLoggedIn = false;
        private static RalviraSDKController _ralviraController = null;

        public static RalviraSDKController RalviraController
        {
            get { return _ralviraController ?? (_ralviraController = new RalviraSDKController()); }
        }

        public static bool EnsureConnectedToRalvira(string emailAddress, string password)
        {
            RalviraController.ConnectToRalvira(emailAddress, "", password, false);
            IsLoggedIn = RalviraController.ListAccounts() != null;
            return IsLoggedIn;
        }
    }
}
