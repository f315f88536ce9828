/*
 * Shows a logo for 1.3 seconds, then creates a WindowVlcInitialize and hides itself; when an
 * association path is already set, it skips the logo and does this at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Threading;

namespace Video_Player
{
    /// <summary>
    /// Interaction logic for LogoWindow.xaml
    /// </summary>
    public partial class LogoWindow : Window
    {
        #region var
        DispatcherTimer timer = new DispatcherTimer();
        #endregion

        #region Construct and load
        public LogoWindow()
        {
            // The path must be set before this window is constructed for the immediate branch to
            // be taken.
            if (FileAssociationPath.getPath() == null)
            {
                InitializeComponent();

                timer.Interval = TimeSpan.FromSeconds(1.3);
                timer.Tick += timer_Tick;

                
                timer.Start();
            }
            else
            {
                new WindowVlcInitialize();
                
                this.Hide();

            }
        }
        #endregion

        #region My CODE
        #region Events and Handlers

        void timer_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps later ticks from creating a second WindowVlcInitialize.
            timer.Stop();
            new WindowVlcInitialize();
            this.Hide();
        }

        #endregion

        #endregion
    }
}
