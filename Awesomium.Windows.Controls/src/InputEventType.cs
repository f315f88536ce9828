namespace Awesomium.Windows
{
    /// <summary>
    /// The UIElement input events that <see cref="InputEventManager"/> can deliver. Each member name
    /// is the name of the UIElement routed event it stands for.
    /// </summary>
    public enum InputEventType
    {
        KeyDown,
        LostKeyboardFocus,
        GotKeyboardFocus,
        PreviewMouseLeftButtonDown,
        PreviewStylusButtonDown,
        PreviewTouchDown
    }
}
