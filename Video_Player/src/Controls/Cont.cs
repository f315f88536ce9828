/*
 * Declares an empty class whose constructor does nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.Win32;

namespace Video_Player.Controls
{
    class Cont
    {
        public Cont()
        {
          
        }
    }
}
