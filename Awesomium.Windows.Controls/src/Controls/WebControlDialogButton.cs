using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// A custom class for dialog buttons, adding a dependency property for controlling button pairs.
    /// </summary>
    internal class WebControlDialogButton : Button
    {
        /// <summary>
        /// Identifies the HasPair dependency property.
        /// </summary>
        public static readonly DependencyProperty HasPairProperty;

        static WebControlDialogButton()
        {
            // Without this override the control would pick up the plain Button style instead of
            // one keyed to this type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WebControlDialogButton), 
                new FrameworkPropertyMetadata(typeof(WebControlDialogButton)));

            // Defaults to false, so a button counts as unpaired until HasPair is set.
            HasPairProperty = DependencyProperty.Register("HasPair", 
                typeof(bool), 
                typeof(WebControlDialogButton), 
                new UIPropertyMetadata(false));
        }

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            // The point in the parameters is ignored and a hit is always reported at the current
            // mouse position, so every hit test that reaches this button lands on it.
            return new PointHitTestResult(this, Mouse.PrimaryDevice.GetPosition(this));
        }

        /// <summary>
        /// Gets or sets whether the button in its current state, has
        /// an opposite counter part meaning that we should have a row opened for both.
        /// </summary>
        public bool HasPair
        {
            get { return (bool)GetValue(HasPairProperty); }
            set { SetValue(HasPairProperty, value); }
        }
    }
}
