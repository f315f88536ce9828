using System.ComponentModel;
using System.Windows;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// The element type that the attached properties of <see cref="WebControlService"/> name
    /// beside <see cref="WebControl"/>. No line creates or calls it: offscreen views are
    /// presented by <see cref="WebControl"/>, windowed ones by <see cref="WebViewHost"/>.
    /// </summary>
    [DesignTimeVisible(false)]
    public class WebViewPresenter : FrameworkElement
    {
    }
}
