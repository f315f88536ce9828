using System.Windows;
using System.Windows.Controls;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : Window
    { 
        /// <summary>
        /// No behaviour beyond loading the markup declared for this window.
        /// </summary>
        public About()
        {
            InitializeComponent();
        }
    }
}
