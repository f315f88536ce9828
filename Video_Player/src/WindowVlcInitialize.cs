using System.Windows;

namespace Video_Player
{
    /// <summary>
    /// The player window that LogoWindow opens: it shows itself when constructed, and closing it ends
    /// the program, since the splash is only hidden.
    /// </summary>
    public class WindowVlcInitialize : Window
    {
        public WindowVlcInitialize()
        {
            Title = FileAssociationPath.getPath() ?? "Video Player";
            Closed += (sender, e) => Application.Current.Shutdown();
            Show();
        }
    }
}
