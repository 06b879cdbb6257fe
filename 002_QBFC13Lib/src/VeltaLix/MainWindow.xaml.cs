/*
 * Login window: it loads its XAML layout, opens centred on screen, and exposes the password box's
 * contents as a SecureString to code that receives it as IHavePassword, such as LoginViewModel's
 * login command.
 */
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace VeltaLix
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, Views.IHavePassword
    {
        public SecureString Password
        {
            get { return PasswordInput.SecurePassword; }
        }

        public MainWindow()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }
    }
}
