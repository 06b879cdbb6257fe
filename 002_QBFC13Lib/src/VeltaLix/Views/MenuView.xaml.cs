/*
 * Window shown after a successful login; it loads its XAML layout and opens centred on screen.
 */
using System.Windows;

namespace VeltaLix.Views
{
    /// <summary>
    /// Interaction logic for MenuView.xaml
    /// </summary>
    public partial class MenuView : Window
    {
        public MenuView()
        {
            InitializeComponent();
            WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
        }
    }
}
