using System;
using System.ComponentModel;
using Microsoft.Win32;

namespace VeltaLix.ViewModels
{
    /// <summary>
    /// Base of the view models and row models: property change notification, and the debug mode
    /// that the HKLM value "Debug" set to "true" beside "EndPoint" switches on.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        protected static readonly bool debugMode = ReadDebugMode();

        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private static bool ReadDebugMode()
        {
            try
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\RALVIRA\QB"))
                {
                    return string.Equals((string)key.GetValue("Debug"), "true", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch
            {
                return false;
            } // a missing key, or no permission to read HKLM
        }
    }
}
