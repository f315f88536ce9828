using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    using MouseButton = Awesomium.Core.MouseButton;

    // The input of the control, injected into the offscreen view. Points are turned into the
    // view's pixels with the same transform that sizes the view.
    partial class WebControl
    {
        #region Fields

        // Runs while a finger is down; when it ticks, the touch is a press-and-hold (a right click).
        private DispatcherTimer pressAndHoldTimer;
        /// <summary>
        /// Set when the timer fires. It tells OnTouchUp that the right click was already injected
        /// and that no left button is down.
        /// </summary>
        private bool isPressAndHold;

        #endregion

        #region Methods

        private void InjectMouseMove(Point point)
        {
            // Only the scale is applied, and offsets are not. Casting truncates: at 150%, the
            // point (10.4, 20) becomes (15, 30).
            Matrix transform = GetDeviceTransform();
            InjectMouseMove((int)(point.X * transform.M11), (int)(point.Y * transform.M22));
        }

        /// <summary>
        /// Buttons other than middle and right, such as the extra buttons, are all injected as the
        /// left button.
        /// </summary>
        private static MouseButton GetMouseButton(System.Windows.Input.MouseButton button)
        {
            switch (button)
            {
                case System.Windows.Input.MouseButton.Middle:
                    return MouseButton.Middle;

                case System.Windows.Input.MouseButton.Right:
                    return MouseButton.Right;

                default:
                    return MouseButton.Left;
            }
        }

        private void InjectKeyboardEvent(WebKeyboardEvent keyEvent)
        {
            // Keys are dropped while there is no view or it is not live.
            if (view == null || !view.IsLive)
                return;

            using (WebKeyboardEventImpl nativeEvent = WebKeyboardEventImpl.Create(keyEvent))
                NativeMethods.WebView_InjectKeyboardEvent(view.Instance, nativeEvent.CPtr.Handle);
        }

        private void OnPressAndHold(object sender, EventArgs e)
        {
            // Stopped first so that a touch gives at most one right click.
            pressAndHoldTimer.Stop();
            isPressAndHold = true;
            InjectMouseDown(MouseButton.Right);
            InjectMouseUp(MouseButton.Right);
        }

        #endregion

        #region Mouse

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // Mouse events promoted from touch are left out: touch is injected on its own.
            if (e.IsMouseEvent())
                InjectMouseMove(e.GetPosition(this));
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            if (!e.IsMouseEvent())
                return;

            // Focus sends the keys to the view. Capture keeps the move and up events coming when
            // the pointer leaves the control.
            Focus();
            CaptureMouse();
            // Moving first makes the view press at the pointer, not at its last known position.
            InjectMouseMove(e.GetPosition(this));
            InjectMouseDown(GetMouseButton(e.ChangedButton));
            e.Handled = true;
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            if (!e.IsMouseEvent())
                return;

            InjectMouseUp(GetMouseButton(e.ChangedButton));

            // Capture is kept until every button is up, so the up of a button still held outside
            // the control is not lost.
            if (Mouse.LeftButton == MouseButtonState.Released &&
                Mouse.MiddleButton == MouseButtonState.Released &&
                Mouse.RightButton == MouseButtonState.Released)
                ReleaseMouseCapture();

            e.Handled = true;
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            // Wheel input is not filtered by IsMouseEvent. The delta is passed on unscaled, with
            // no horizontal part.
            InjectMouseWheel(e.Delta, 0);
            e.Handled = true;
        }

        #endregion

        #region Touch

        protected override void OnTouchDown(TouchEventArgs e)
        {
            base.OnTouchDown(e);
            Focus();
            // Captured so that the touch up still arrives if the finger leaves the control.
            CaptureTouch(e.TouchDevice);
            InjectMouseMove(e.GetTouchPoint(this).Position);

            // The timer and its Tick handler are created once, so the handler is never attached
            // twice.
            if (pressAndHoldTimer == null)
            {
                pressAndHoldTimer = new DispatcherTimer();
                pressAndHoldTimer.Tick += OnPressAndHold;
            }

            isPressAndHold = false;
            // The delay is read on each touch, so a changed value applies to the next touch.
            pressAndHoldTimer.Interval = TimeSpan.FromMilliseconds(WebControlService.GetPressAndHoldDelay(this));
            pressAndHoldTimer.Start();
            e.Handled = true;
        }

        protected override void OnTouchMove(TouchEventArgs e)
        {
            base.OnTouchMove(e);

            // A finger that moves drags with the left button, so it is no press-and-hold.
            if (pressAndHoldTimer != null && pressAndHoldTimer.IsEnabled)
            {
                pressAndHoldTimer.Stop();
                // The button goes down at the touch-down point before the move, so the drag starts
                // where the finger landed. Later moves find the timer stopped and only move.
                InjectMouseDown(MouseButton.Left);
            }

            InjectMouseMove(e.GetTouchPoint(this).Position);
            e.Handled = true;
        }

        protected override void OnTouchUp(TouchEventArgs e)
        {
            base.OnTouchUp(e);
            ReleaseTouchCapture(e.TouchDevice);

            // A tap clicks; a drag releases its button; a press-and-hold has clicked already.
            if (pressAndHoldTimer != null && pressAndHoldTimer.IsEnabled)
            {
                pressAndHoldTimer.Stop();
                InjectMouseDown(MouseButton.Left);
                InjectMouseUp(MouseButton.Left);
            }
            else if (!isPressAndHold)
            {
                // Ends a drag. After a press-and-hold no left button is down, so nothing is sent.
                InjectMouseUp(MouseButton.Left);
            }

            e.Handled = true;
        }

        #endregion

        #region Keyboard

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            InjectKeyboardEvent(e.GetKeyboardEvent(WebKeyboardEventType.KeyDown));

            // Navigation keys stay with the page instead of moving the focus.
            e.Handled = true;
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            InjectKeyboardEvent(e.GetKeyboardEvent(WebKeyboardEventType.KeyUp));
            e.Handled = true;
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            WebKeyboardEvent? keyEvent = e.GetKeyboardEvent();

            // Text with no keyboard event is left unhandled and keeps routing.
            if (keyEvent.HasValue)
            {
                InjectKeyboardEvent(keyEvent.Value);
                e.Handled = true;
            }
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // The view's focus follows the control's keyboard focus both ways.
            FocusView();
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnLostKeyboardFocus(e);
            UnfocusView();
        }

        #endregion
    }
}
