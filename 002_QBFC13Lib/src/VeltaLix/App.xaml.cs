using System.Windows;

namespace VeltaLix
{
    /// <summary>
    /// Starts at the sign-in window, MainWindow.
    /// </summary>
    public partial class App : Application
    {
    }
}
