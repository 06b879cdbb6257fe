using System;
using System.Windows;
using Ralvira;
using Microsoft.Win32;

namespace VeltaLix.Models
{
    public class RalviraSDKController : RalviraController
    {
        public RalviraSDKController()
            : base(BuildApiSettings(), true)
        {

        }

        /// <summary>
        /// Defaults to the Live environment. The HKLM value "EndPoint" set to "staging" in any
        /// letter case switches to Rehearsal, and "custom" to the BaseApiServiceUrl app setting.
        /// </summary>
        public new static RalviraApiSettings BuildApiSettings()
        {
            var apiSettings = new RalviraApiSettings
            {
                ApiKey = "YOUR_API_KEY",
                SecretKey = "YOUR_SECRET_KEY",
                DataFormat = OperationDataFormat.Json,
                ConsumerIsTrusted = true,
                Environment = RalviraEnvironment.Live
            };

            // A missing key or value also raises here and is swallowed, so the settings stay on
            // Live.
            try
            {
                RegistryKey baseKey = Registry.LocalMachine;
                RegistryKey fidKey = baseKey.OpenSubKey(@"SOFTWARE\RALVIRA\QB");

                if (((string)fidKey.GetValue("EndPoint")).ToLower() == "staging")
                {
                        apiSettings.Environment = RalviraEnvironment.Rehearsal;
                }
                else if (((string)fidKey.GetValue("EndPoint")).ToLower() == "custom")
                {
                        apiSettings.Environment = RalviraEnvironment.Custom;
                }
            }
            catch
            {
            } // e.g. user doesn't have permissions to access HKLM in the registry

            return apiSettings;
        }
        
        /// <summary>
        /// Left empty, so no session is stored between runs. The three overrides below likewise
        /// report nothing from the environment.
        /// </summary>
        protected override void PersistSessionWithinEnvironment()
        {
        }

        protected override string DetermineEmailFromEnvironment()
        {
            return null;
        }

        protected override string DetermineCompanyNameFromEnvironment()
        {
            return null;
        }

        protected override string DetermineAccessTokenFromEnvironment()
        {
            return null;
        }
    }
}
