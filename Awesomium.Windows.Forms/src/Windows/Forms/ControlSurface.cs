using System.Windows.Forms;
using Awesomium.Core;
using System.Drawing;

namespace Awesomium.Windows.Forms
{
    public class ControlSurface : ImageSurface
    {
        private Control control;

        /// <summary>
        /// Initializes a new instance of this class that paints the view on the given control.
        /// </summary>
        /// <param name="control">The control that shows the surface.</param>
        public ControlSurface(Control control)
        {
            if (control == null)
                throw new System.ArgumentNullException("control");

            this.control = control;
            this.control.Paint += RenderSurface;
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // A control that is already disposed is not unsubscribed; otherwise the Paint handler
            // is removed before the reference is dropped.
            if (!control.IsDisposed)
                control.Paint -= RenderSurface;

            control = null;
        }

        protected override void OnUpdated(object sender, SurfaceUpdatedEventArgs e)
        {
            base.OnUpdated(sender, e);

            // Only the dirty region is invalidated, and false leaves child controls out of the
            // repaint, so a partial page change redraws just that area.
            control.Invalidate(Utilities.ToRectangle(e.DirtyRegion), false);
        }

        private void RenderSurface(object sender, PaintEventArgs e)
        {
            // Before a first image exists, nothing is drawn.
            if (this.Image != null)
                e.Graphics.DrawImageUnscaled(this.Image, 0, 0);
        }
    }
}
