using System.Windows;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Stores the file given as the first argument, then opens the splash. With a file, LogoWindow
        /// opens the player and hides itself in its constructor, so it is shown only without one.
        /// </summary>
        private void Application_Startup(object sender, StartupEventArgs e)
        {
            if (e.Args.Length > 0)
            {
                FileAssociationPath.setPath(e.Args[0]);
            }

            LogoWindow logo = new LogoWindow();

            if (FileAssociationPath.getPath() == null)
            {
                logo.Show();
            }
        }
    }
}
