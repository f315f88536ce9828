/*
 * Runs WebCore updates from one shared DispatcherTimer on the thread that calls Start, ticking
 * every WebCore.Configuration.AutoUpdatePeriod milliseconds at Send priority. Start creates the
 * timer only when none exists and subscribes to WebCore.StopTimer. That event calls Stop, which
 * halts the timer and drops it, so a later Start builds a fresh one.
 */
using System;
using System.ComponentModel;
using System.Windows.Threading;
using Awesomium.Core;

namespace Awesomium.Windows.Controls {
    internal static class UpdateTimer {
        private static DispatcherTimer dispatcherTimer;

        public static void Start() {
            if (Dispatcher.CurrentDispatcher == null)
                return;

            if (dispatcherTimer == null) {
                // The timer is bound to the calling thread's dispatcher, so each tick and each
                // WebCore.UpdateTimer call run on that thread.
                dispatcherTimer = new DispatcherTimer(TimeSpan.FromMilliseconds(WebCore.Configuration.AutoUpdatePeriod),
                    DispatcherPriority.Send,
                    new EventHandler(CoreUpdateCallback),
                    Dispatcher.CurrentDispatcher);

                WebCore.StopTimer += CoreStopTimerCallback;
            }

            if (!dispatcherTimer.IsEnabled)
                dispatcherTimer.Start();
            
            // Set on every Start call, even when the timer was already running.
            WebCore.IsTechnologyUpdateEnabled = true;
        }

        private static void CoreStopTimerCallback(object sender, CancelEventArgs e) {
            Stop();
        }

        private static void Stop() {
            if (dispatcherTimer == null)
                return;

            if (dispatcherTimer.IsEnabled)
                dispatcherTimer.Stop();
            // The next Start subscribes again with its new timer.
            WebCore.StopTimer -= CoreStopTimerCallback;
            dispatcherTimer = null;
        }

        private static void CoreUpdateCallback(object sender, EventArgs e) {
            WebCore.UpdateTimer();
        }
    }
}
