using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// The base class for Web Control layers.
    /// </summary>
    internal abstract class WebControlLayer : ContentControl
    {
        private UIElementCollection _parentContainer;

        static WebControlLayer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WebControlLayer), 
                new FrameworkPropertyMetadata(typeof(WebControlLayer)));
        }

        internal WebControlLayer(UIElementCollection parent)
        {
            _parentContainer = parent;
        }

        protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters)
        {
            // Returning null makes the layer transparent to geometry hit tests, so input falls
            // through to whatever sits below it.
            if (!IsHitTestVisible)
                return null;

            return base.HitTestCore(hitTestParameters);
        }

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            // Same rule for point hit tests; both overloads must agree or clicks and area queries
            // would disagree.
            if (!IsHitTestVisible)
                return null;

            return base.HitTestCore(hitTestParameters);
        }

        protected override void OnContentChanged(object oldContent, object newContent)
        {
            // The base handler runs only when a subclass reports visual content; with the default
            // false, content changes never reach ContentControl's handling.
            if (IsContentVisual == false)
            {
                return;
            }

            base.OnContentChanged(oldContent, newContent);
        }

        /// <summary>
        /// Gets the parent container that holds
        /// this layer as a child.
        /// </summary>
        public UIElementCollection ParentContainer
        {
            get { return _parentContainer; }
            internal set
            {
                // Assigning the same collection again is a no-op.
                if (_parentContainer == value) {
                    return;
                }

                _parentContainer = value;
            }
        }

        /// <summary>
        /// Check whether the content of this layer
        /// is Visual or a non-visual such as a string etc.
        /// </summary>
        public virtual bool IsContentVisual
        {
            // Subclasses holding Visual content must override this to return true.
            get { return false; }
        }
    }
}
