/*
 * Shows page information for a web view in a WPF popup that is created the first time IsOpen
 * becomes true. CreateRootPopup makes this control the popup's root and ties the popup to the
 * properties registered here. Placement defaults to Custom, so the popup asks GetCallbackResult
 * for its position, and that method works from PopupPlacement, the placement target's size and the
 * screen's device transform. When the popup opens, the DataContext is reset to WebPageInfo.Empty,
 * Opened is raised and fresh info may be requested from View. When it closes, IsOpen is cleared,
 * the DataContext is reset again and Closed is raised.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using Awesomium.Core;
using System.ComponentModel;
using System.Linq;
using System.Windows.Markup;

namespace Awesomium.Windows.Controls {
    
    /// <summary>
    /// Represents a WPF popup that displays information about the 
    /// web page currently loaded in a view.
    /// </summary>
    [Localizability(LocalizationCategory.ToolTip)]
    [DefaultEvent("Opened")]
    [DesignTimeVisible(false)]
    [Description("Represents a WPF popup that displays information about the web page currently loaded in a view.")]
    [DefaultBindingProperty("View")]
    public class WebPageInfoPopup : Control, INameScope {
        /// <summary>
        /// Created lazily by CreatePopup on the first open and then reused for every later open;
        /// null until then, which CoerceHasDropShadow relies on.
        /// </summary>
        Popup popup;
        /// <summary>
        /// The placement target as a FrameworkElement, kept by PlacementTargetChangedHandler; null
        /// when there is no target or the target is only a UIElement, which makes placement fall
        /// back to the raw offset and makes FindName skip its fallback lookup.
        /// </summary>
        FrameworkElement scope;
        /// <summary>
        /// Caches the first device transform found by DeviceTransform; it stays null until this
        /// control is attached to a PresentationSource.
        /// </summary>
        Matrix? deviceTransform;

        /// <summary>
        /// Occurs when a page info popup becomes open (gets displayed).
        /// </summary>
        public event RoutedEventHandler Opened {
            add    { AddHandler(OpenedEvent, value); }
            remove { RemoveHandler(OpenedEvent, value); }
        }

        /// <summary>
        /// Raises the WebPageInfoPopup.Opened routed event.
        /// </summary>
        /// <param name="e">A System.Windows.RoutedEventArgs that contains the event data.</param>
        protected virtual void OnOpened(RoutedEventArgs e) {
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Occurs when a page info popup becomes closed (is no longer displayed).
        /// </summary>
        public event RoutedEventHandler Closed {
            add    { AddHandler(ClosedEvent, value); }
            remove { RemoveHandler(ClosedEvent, value); }
        }

        /// <summary>
        /// Raises the WebPageInfoPopup.Closed routed event.
        /// </summary>
        /// <param name="e">A System.Windows.RoutedEventArgs that contains the event data.</param>
        protected virtual void OnClosed(RoutedEventArgs e) {
            this.RaiseEvent(e);
        }

        #region Internal dependency properties

        /// <summary>
        /// These four reuse the ToolTipService and Popup properties through AddOwner in the static
        /// constructor, following the ToolTip pattern so that the popup created by CreateRootPopup
        /// finds matching placement properties on this control.
        /// </summary>
        internal static readonly DependencyProperty PlacementTargetProperty;
        internal static readonly DependencyProperty PlacementRectangleProperty;
        internal static readonly DependencyProperty PlacementProperty;
        internal static readonly DependencyProperty CustomPopupPlacementCallbackProperty;

        #endregion

        #region Dependency properties

        /// <summary>
        /// Identifies the WebPageInfoPopup.HorizontalOffset dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalOffsetProperty;
        /// <summary>
        /// Identifies the WebPageInfoPopup.VerticalOffset dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalOffsetProperty;
        /// <summary>
        /// Identifies the WebPageInfoPopup.IsOpen dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty;
        /// <summary>
        /// Identifies the WebPageInfoPopup.HasDropShadow dependency property.
        /// </summary>
        public static readonly DependencyProperty HasDropShadowProperty;
        /// <summary>
        /// Identifies the WebPageInfoPopup.StaysOpen dependency property.
        /// </summary>
        public static readonly DependencyProperty StaysOpenProperty;
        /// <summary>
        /// Identifies the WebPageInfoPopup.PopupPlacement dependency property.
        /// </summary>
        public static readonly DependencyProperty PopupPlacementProperty;
        /// <summary>
        /// Identifies the WebPageInfoPopup.PopupPlacementCallback dependency property.
        /// </summary>
        public static readonly DependencyProperty PopupPlacementCallbackProperty;
        /// <summary>
        /// Identifies the WebPageInfoControl.AutoRequestPageInfo dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoRequestPageInfoProperty;
        /// <summary>
        /// Identifies the WebPageInfoControl.View dependency property.
        /// </summary>
        public static readonly DependencyProperty ViewProperty;

        #endregion

        #region Routed events

        /// <summary>
        /// Identifies the WebPageInfoPopup.Opened routed event.
        /// </summary>
        public static readonly RoutedEvent OpenedEvent;
        /// <summary>
        /// Identifies the WebPageInfoPopup.Closed routed event.
        /// </summary>
        public static readonly RoutedEvent ClosedEvent;

        #endregion

        #region Private methods

        /// <summary>
        /// Runs once, from IsOpenChanged; the popup then opens and closes through its bindings to
        /// this control, not through direct calls.
        /// </summary>
        void CreatePopup() {

            // Transparency is switched on first because CoerceHasDropShadow allows a shadow only
            // when the popup exists and allows transparency.
            popup = new Popup { AllowsTransparency = true };

            // Until now the popup was null, so HasDropShadow was coerced to false; re-coercing
            // here lets the requested value take effect.
            this.CoerceValue(HasDropShadowProperty);

            popup.Opened += InitializePopup;
            popup.Closed += PopupClosedHandler;

            // Uses the system's tooltip animation setting as a dynamic resource, so changes to
            // that setting follow automatically.
            popup.SetResourceReference(Popup.PopupAnimationProperty, SystemParameters.ToolTipPopupAnimationKey);

            // Must come after the handlers and settings above, since from this point the popup is
            // bound to this control and may open at once.
            Popup.CreateRootPopup(popup, this);
            
        }

        /// <summary>
        /// Handles the popup's Opened event; the order matters: accessibility notice, then empty
        /// data, then the Opened event, then a fresh info request.
        /// </summary>
        void InitializePopup(object c, EventArgs e) {

            // Update the AP.
            if (AutomationPeer.ListenerExists(AutomationEvents.ToolTipOpened)) {
                AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(this);
                if (peer != null) {
                    // The ToolTipOpened automation event is queued at Input priority instead of
                    // being raised inline, so it runs on a later dispatcher pass, whereas
                    // ToolTipClosed in IsOpenChanged is raised at once.
                    this.Dispatcher.BeginInvoke(DispatcherPriority.Input,
                        new DispatcherOperationCallback(
                            arg => {
                                peer.RaiseAutomationEvent(AutomationEvents.ToolTipOpened);
                                return null;
                            }
                        ), null);
                }
            }

            // Clearing the previous page's info before Opened is raised means handlers and
            // templates never show stale data from an earlier open.
            this.DataContext = Awesomium.Core.WebPageInfo.Empty;

            this.OnOpened(new RoutedEventArgs(OpenedEvent, this));

            // A request is made only when auto-requesting is on, a view is set and that view is
            // live; otherwise the content stays at WebPageInfo.Empty.
            if (this.AutoRequestPageInfo && this.View != null && this.View.IsLive)
                this.View.RequestPageInfo();

        }

        /// <summary>
        /// Handles the popup's Closed event, which can come from the popup itself, for example when
        /// StaysOpen is false and focus moves away.
        /// </summary>
        void PopupClosedHandler(object c, EventArgs e) {

            // Writing IsOpen back keeps this control's state in line when the popup closed on its
            // own and not through this property.
            this.IsOpen = false;

            this.DataContext = Awesomium.Core.WebPageInfo.Empty;

            this.OnClosed(new RoutedEventArgs(ClosedEvent, this));
        }

        #endregion

        /// <summary>
        /// Builds the popup positions for Popup's custom placement; it is an iterator, so nothing
        /// runs until GetCallbackResult enumerates it.
        /// </summary>
        IEnumerable<CustomPopupPlacement> GetCallbackEnumerable(Size popupSize, Size targetSize, Point offset) {
            // Declared here, not inside the Custom case, because an iterator body keeps all its
            // locals at method scope; it is only filled on the Custom path.
            CustomPopupPlacement[] _result = null;

            // With no FrameworkElement target, the popup goes at the offset Popup supplied, with
            // no adjustment.
            if (scope == null) {
                yield return new CustomPopupPlacement(offset, PopupPrimaryAxis.None);
                yield break;
            }

            // An empty or zero-sized target gives no edge or center to align to, so the offset is
            // used as is.
            if (targetSize.IsEmpty || targetSize.Width <= 0 || targetSize.Height <= 0) {
                yield return new CustomPopupPlacement(offset, PopupPrimaryAxis.None);
                yield break;
            }

            // The device transform scales both the fixed 35-unit shift and this control's
            // ActualWidth and ActualHeight; with M11 = M22 = 1.5, x and y become -52.5.
            Point _point = offset;
            double x = -35 * this.DeviceTransform.M11;
            double y = -35 * this.DeviceTransform.M22;

            switch (this.PopupPlacement) {
                // Left edge at the target's right edge, top 35 scaled units above the target's
                // vertical middle: for a 200x100 target at scale 1 and offset (0,0) this gives
                // (200, 15).
                case PlacementMode.Right:
                    _point.Offset(targetSize.Width, y + (targetSize.Height / 2));
                    yield return new CustomPopupPlacement(_point, PopupPrimaryAxis.None);
                    break;
                // Moves the popup left by its own scaled width so that its right edge meets the
                // target's left edge; same vertical rule as Right, so the 200x100 example gives
                // (-ActualWidth, 15).
                case PlacementMode.Left:
                    _point.Offset(-ActualWidth * this.DeviceTransform.M11, y + (targetSize.Height / 2));
                    yield return new CustomPopupPlacement(_point, PopupPrimaryAxis.None);
                    break;
                // Horizontal start 35 scaled units left of the target's center and a shift up by
                // the popup's scaled height: for the 200x100 target this gives (65,
                // -ActualHeight).
                case PlacementMode.Top:
                    _point.Offset(x + (targetSize.Width / 2), -ActualHeight * this.DeviceTransform.M22);
                    yield return new CustomPopupPlacement(_point, PopupPrimaryAxis.None);
                    break;
                // Defers to the user's PopupPlacementCallback; if none is set or it returns null,
                // one placement at the unchanged offset is used, otherwise every entry it returns
                // is passed on in order.
                case PlacementMode.Custom:
                    if (PopupPlacementCallback != null)
                        _result = PopupPlacementCallback(popupSize, targetSize, offset);

                    if (_result == null) {
                        yield return new CustomPopupPlacement(offset, PopupPrimaryAxis.None);
                    } else {
                        for (int i = 0; i < _result.Length; ++i) {
                            yield return _result[i];
                        }
                    }
                    break;
                // Reached for Bottom and every mode not listed above; for the 200x100 target at
                // scale 1 this gives (65, 100), just below the target's bottom edge.
                default:
                    // Center Horizontally, under.
                    _point.Offset(x + (targetSize.Width / 2), targetSize.Height);
                    yield return new CustomPopupPlacement(_point, PopupPrimaryAxis.None);
                    break;
            }
        }

        /// <summary>
        /// The delegate set in the constructor; Popup needs an array, so ToArray runs the iterator
        /// fully on each placement request.
        /// </summary>
        CustomPopupPlacement[] GetCallbackResult(Size popupSize, Size targetSize, Point offset) {
            return this.GetCallbackEnumerable(popupSize, targetSize, offset).ToArray();
        }

        #region Public properties

        /// <summary> 
        /// The UIElement relative to where the ToolTip is to be positioned. 
        /// </summary> 
        [Category("Layout")] [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
        internal UIElement PlacementTarget
        { 
            get { return (UIElement)GetValue(PlacementTargetProperty); }
            set { SetValue(PlacementTargetProperty, value); }
        }

        // Listen to changes in the PlacementTarget so we can get the current scoping element.
        static void PlacementTargetChangedHandler(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            // Keeps the new target only when it is a FrameworkElement; any other value makes scope
            // null.
            WebPageInfoPopup p=(WebPageInfoPopup)o;
            p.scope = e.NewValue as FrameworkElement;
        }

        /// <summary> 
        /// The rectangle relative to which the ToolTip should be positioned. 
        /// </summary> 
        [Category("Layout")] [Bindable(true)] 
        internal Rect PlacementRectangle
        { 
            get { return (Rect)GetValue(PlacementRectangleProperty); }
            set { SetValue(PlacementRectangleProperty, value); }
        } 
    
        /// <summary> 
        /// The placement of this tooltip in relation to the PlacementTarget. 
        /// </summary> 
        [Category("Layout")] [Bindable(true)] 
        internal PlacementMode Placement
        { 
            get { return (PlacementMode)GetValue(PlacementProperty); }
            set { SetValue(PlacementProperty, value); }
        } 
    
        /// <summary> 
        /// Called when positioning a custom placement ToolTip. 
        /// </summary> 
        [Category("Layout")] [Bindable(false)] 
        internal CustomPopupPlacementCallback CustomPopupPlacementCallback
        { 
            get { return (CustomPopupPlacementCallback)GetValue(CustomPopupPlacementCallbackProperty); }
            set { SetValue(CustomPopupPlacementCallbackProperty, value); }
        }
        
        /// <summary>
        /// Used for the scale in GetCallbackEnumerable.
        /// </summary>
        internal Matrix DeviceTransform {
            get {
                // The transform is read only while the control is attached to a
                // PresentationSource; until then nothing is cached, so later calls try again.
                if (deviceTransform == null 
                    && PresentationSource.FromVisual(this) != null)
                    deviceTransform=PresentationSource.FromVisual(this).CompositionTarget.TransformToDevice;

                // Before attachment, falls back to Utilities.DEF_DEVICE_TRANSFORM; once a
                // transform has been found, the cached value is returned.
                return deviceTransform ?? Utilities.DEF_DEVICE_TRANSFORM;
            }
        }

        /// <summary>
        /// Get or sets the horizontal offset of the Popup, when it displays.
        /// </summary>
        [Category("Layout")] [Bindable(true)]
        [TypeConverter(typeof(LengthConverter))]
        public double HorizontalOffset {
            get { return (double)GetValue(HorizontalOffsetProperty); }
            set { SetValue(HorizontalOffsetProperty, value); }
        }

        /// <summary>
        /// Get or sets the vertical offset of the Popup, when it displays.
        /// </summary>
        [Category("Layout")] [Bindable(true)]
        [TypeConverter(typeof(LengthConverter))]
        public double VerticalOffset {
            get { return (double)GetValue(VerticalOffsetProperty); }
            set { SetValue(VerticalOffsetProperty, value); }
        }

        /// <summary>
        /// Gets or sets whether or not the Popup is visible.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")] [Bindable(true)] [Browsable(false)]
        public bool IsOpen {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// Opening only makes sure the popup exists, since the popup's own IsOpen is bound here;
        /// closing only informs accessibility clients that are listening.
        /// </summary>
        static void IsOpenChanged(DependencyObject o, DependencyPropertyChangedEventArgs e) {
            WebPageInfoPopup _target = (WebPageInfoPopup)o;

            // Every open after the first finds the popup already made, so CreatePopup runs once
            // per control.
            if ((bool)e.NewValue) {
                if (_target.popup == null)
                    _target.CreatePopup();
            } else {
                // tooltip closed
                if (AutomationPeer.ListenerExists(AutomationEvents.ToolTipClosed)) { 
                    // Raised synchronously, unlike the queued ToolTipOpened notice in
                    // InitializePopup.
                    AutomationPeer peer = UIElementAutomationPeer.CreatePeerForElement(_target); 
                 
                    if (peer != null) { 
                        peer.RaiseAutomationEvent(AutomationEvents.ToolTipClosed); 
                    } 
                } 
            }
        }

        /// <summary>
        /// Gets or sets a value that indicates whether a drop shadow is 
        /// applied to a WebPageInfoPopup control.
        /// </summary>
        [Category("Appearance")] [Bindable(true)]
        public bool HasDropShadow {
            get { return (bool)GetValue(HasDropShadowProperty); }
            set { SetValue(HasDropShadowProperty, value); }
        }

        /// <summary>
        /// Keeps the requested value only when all three hold: system drop shadows are on, the
        /// popup exists and it allows transparency; otherwise the value is false.
        /// </summary>
        static object CoerceHasDropShadow(DependencyObject d, object baseValue) {
            WebPageInfoPopup _popup = (WebPageInfoPopup)d;

            return (SystemParameters.DropShadow && _popup.popup != null && _popup.popup.AllowsTransparency ? baseValue : false);
        }

        /// <summary>
        /// Gets or sets whether the WebPageInfoPopup should stay open, 
        /// even when its placement target loses focus.
        /// </summary>
        [Category("Behavior")] [Bindable(true)]
        public bool StaysOpen {
            get { return (bool)GetValue(StaysOpenProperty); }
            set { SetValue(StaysOpenProperty, value); }
        }

        /// <summary>
        /// Gets or sets how the WebPageInfoPopup is placed on the screen.
        /// </summary>
        [Category("Layout")] [Bindable(true)]
        public PlacementMode PopupPlacement {
            get { return (PlacementMode)GetValue(PopupPlacementProperty); }
            set { SetValue(PopupPlacementProperty, value); }
        }

        /// <summary>
        /// Handles the changing of the PopupPlacement property.
        /// </summary>
        static void PopupPlacementChangedHandler(DependencyObject c, DependencyPropertyChangedEventArgs e) {
            // Absolute, relative, center and mouse modes are handed to the popup through
            // Placement; all other modes clear Placement back to its Custom default, so
            // GetCallbackEnumerable computes the position from PopupPlacement.
            WebPageInfoPopup _popup = (WebPageInfoPopup)c;

            switch ((PlacementMode)e.NewValue) {
                case PlacementMode.Absolute:
                case PlacementMode.Relative:
                case PlacementMode.Center:
                case PlacementMode.AbsolutePoint:
                case PlacementMode.RelativePoint:
                case PlacementMode.Mouse:
                case PlacementMode.MousePoint:
                    _popup.Placement = (PlacementMode)e.NewValue;
                    break;
                // Left, Top and Custom are not listed, so they also reach this branch and are
                // handled by the custom callback.
                case PlacementMode.Bottom:
                case PlacementMode.Right:
                default:
                    _popup.ClearValue(PlacementProperty);             
                    break;
            }

        }

        /// <summary>
        /// Gets or sets a reference to the positioning callback for this WebPageInfoPopup.
        /// </summary>
        [Category("Layout")] [Bindable(false)] 
        public CustomPopupPlacementCallback PopupPlacementCallback {
            get { return (CustomPopupPlacementCallback)GetValue(PopupPlacementCallbackProperty); }
            set { SetValue(PopupPlacementCallbackProperty, value); }
        }

        /// <summary>
        /// Handles the changing of the PopupPlacementCallback property.
        /// </summary>
        static void PopupPlacementCallbackChangedHandler(DependencyObject c, DependencyPropertyChangedEventArgs e) {
            WebPageInfoPopup _popup = (WebPageInfoPopup)c;
            CustomPopupPlacementCallback ppc = (CustomPopupPlacementCallback)e.NewValue;

        }

        /// <summary>
        /// Gets or sets if the WebPageInfoPopu should automatically request for updated page info 
        /// from the View, when it opens.
        /// </summary>
        [Category("Common")]
        [Description("Gets or sets if the WebPageInfoPopu should automatically request for updated page info from the View, when it opens.")]
        public bool AutoRequestPageInfo {
            get {
                return (bool)GetValue(AutoRequestPageInfoProperty);
            }
            set {
                this.SetValue(AutoRequestPageInfoProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the WebView that hosts this WebPageInfoPopup.
        /// </summary>
        [Browsable(false)]
        public IWebView View {
            get {
                return (IWebView)this.GetValue(ViewProperty);
            }
            set {
                this.SetValue(ViewProperty, value);
            }
        }

        static void ViewChangedHandler(DependencyObject c, DependencyPropertyChangedEventArgs e) {
            var target = (WebPageInfoPopup)c;
            var _oldView = (IWebView)e.OldValue;
            var _newView = (IWebView)e.NewValue;

        }

        #endregion

        #region Construct / Destruct

        /// <summary>
        /// Initializes the .NET type representation of the WebPageInfoPopup.
        /// </summary>
        static WebPageInfoPopup() {

            #region Routed events
            // Both routed events bubble, so any ancestor of this control can handle Opened and
            // Closed.
            OpenedEvent =
                EventManager.RegisterRoutedEvent("Opened",
                    RoutingStrategy.Bubble,
                    typeof(RoutedEventHandler),
                    typeof(WebPageInfoPopup));

            ClosedEvent =
                EventManager.RegisterRoutedEvent("Closed",
                    RoutingStrategy.Bubble,
                    typeof(RoutedEventHandler),
                    typeof(WebPageInfoPopup));
            #endregion

            #region DPs

            #region StaysOpenProperty

            StaysOpenProperty =
                Popup.StaysOpenProperty.AddOwner(typeof(WebPageInfoPopup));

            #endregion

            #region HorizontalOffsetProperty
            HorizontalOffsetProperty =
                ToolTipService.HorizontalOffsetProperty.AddOwner(typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(null));
            #endregion

            #region VerticalOffsetProperty
            VerticalOffsetProperty =
                ToolTipService.VerticalOffsetProperty.AddOwner(typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(null));
            #endregion

            #region IsOpenProperty
            // Binds two-way by default, so the bound popup's IsOpen and this property update each
            // other; IsOpenChanged drives popup creation.
            IsOpenProperty =
                 Popup.IsOpenProperty.AddOwner(
                 typeof(WebPageInfoPopup),
                 new FrameworkPropertyMetadata(false,
                                               FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                                               new PropertyChangedCallback(IsOpenChanged)));
            #endregion

            #region HasDropShadowProperty
            // CoerceHasDropShadow makes this property false until the popup exists and allows
            // transparency.
            HasDropShadowProperty =
                ToolTipService.HasDropShadowProperty.AddOwner(typeof(WebPageInfoPopup),
                    new FrameworkPropertyMetadata(null, CoerceHasDropShadow));
            #endregion

            #region DataContextProperty

            // Makes WebPageInfo.Empty the default data, so templates bind to an empty info object
            // and not to null.
            FrameworkElement.DataContextProperty.OverrideMetadata(typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(WebPageInfo.Empty)); 
            
            #endregion

            #region CustomPopupPlacementCallbackProperty
            CustomPopupPlacementCallbackProperty =
                Popup.CustomPopupPlacementCallbackProperty.AddOwner(typeof(WebPageInfoPopup));
            #endregion

            #region PlacementTargetProperty
            PlacementTargetProperty =
                ToolTipService.PlacementTargetProperty.AddOwner(typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(null, PlacementTargetChangedHandler));
            #endregion

            #region PlacementRectangleProperty
            PlacementRectangleProperty =
                ToolTipService.PlacementRectangleProperty.AddOwner(typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(null));
            #endregion

            #region PlacementProperty
            // Defaults to Custom so that the popup calls CustomPopupPlacementCallback, which the
            // constructor points at GetCallbackResult.
            PlacementProperty =
                ToolTipService.PlacementProperty.AddOwner(typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(PlacementMode.Custom));
            #endregion

            #region PopupPlacementProperty
            // The public placement choice, defaulting to Bottom; the change handler maps it onto
            // the internal Placement property.
            PopupPlacementProperty =
                DependencyProperty.Register("PopupPlacement",
                typeof(PlacementMode),
                typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(
                    PlacementMode.Bottom,
                    new PropertyChangedCallback(PopupPlacementChangedHandler))
                );
            #endregion

            #region PopupPlacementCallbackProperty
            PopupPlacementCallbackProperty =
                 DependencyProperty.Register("PopupPlacementCallback", typeof(CustomPopupPlacementCallback),
                    typeof(WebPageInfoPopup),
                    new FrameworkPropertyMetadata(
                        null,
                        new PropertyChangedCallback(PopupPlacementCallbackChangedHandler)
                    )
                );
            #endregion

            #region AutoRequestPageInfoProperty

            // Defaults to true, so an opening popup requests page info from a live view unless
            // this property is turned off.
            AutoRequestPageInfoProperty =
                DependencyProperty.Register("AutoRequestPageInfo", typeof(bool), typeof(WebPageInfoPopup),
                    new UIPropertyMetadata(true));

            #endregion

            #region ViewProperty

            ViewProperty = DependencyProperty.Register("View", typeof(IWebView), typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(null, ViewChangedHandler));


            #endregion

            #endregion

            #region Style Stuff
            // Makes the theme look up the default style by this type.
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(typeof(WebPageInfoPopup)));
            #endregion

            #region Accessibility Stuff
            // Overrides the Control default so that this control can take keyboard focus.
            FocusableProperty.OverrideMetadata(
                typeof(WebPageInfoPopup),
                new FrameworkPropertyMetadata(true));
            #endregion            
        }
    
        /// <summary>
        /// Initializes a new instance of the Awesomium.Windows.Controls.WebPageInfoPopup class.
        /// </summary>
        public WebPageInfoPopup() : base() {

            #region Private member helpers
            // The offsets start at -35, the same unit amount GetCallbackEnumerable scales and
            // subtracts.
            this.HorizontalOffset = -35;
            this.VerticalOffset = -35;
            // Placement defaults to Custom; the popup created by CreateRootPopup takes its
            // placements from here.
            this.CustomPopupPlacementCallback = GetCallbackResult;

            #endregion
        }

        #endregion

        #region Name Scope Impl

        /// <summary>
        /// Looks for the name first in the nearest enclosing namescope on the logical tree, then on
        /// the placement target.
        /// </summary>
        object INameScope.FindName(String name) {
            object obj = null;

            DependencyObject scopeOwner;
            INameScope parentScope = FindScope(out scopeOwner);
            if (parentScope != null) {
                obj = parentScope.FindName(name);
            }

            // Used when the logical tree yields nothing, which lets names be resolved through the
            // target element the popup is placed against.
            if (obj == null && scope != null) {
                obj = scope.FindName(name);
            }

            return obj;
        }

        /// <summary>
        /// Walks up logical parents from this control until an object yields a namescope; the owner
        /// comes back through scopeOwner, and both are null when none is found.
        /// </summary>
        internal INameScope FindScope(out DependencyObject scopeOwner) {
            INameScope scope = null;

            DependencyObject current = this;
            while (current != null) {
                scope = NameScopeFromObject(current);
                if (scope != null)
                    break;

                current = LogicalTreeHelper.GetParent(current);
            }

            scopeOwner = scope == null ? null : current;
            return scope;
        }

        /// <summary>
        /// Because this class is itself an INameScope, returning it would make FindName ask itself
        /// again and never end; so this instance is skipped and only its attached NameScope
        /// property is checked.
        /// </summary>
        internal INameScope NameScopeFromObject(Object obj) {
            INameScope scope = obj as INameScope;

            // You don't own your namescope.
            if (scope != null && (Object)scope != (Object)this)
                return scope;

            // Covers elements that do not implement INameScope but carry a namescope set through
            // NameScope.SetNameScope, such as a page or window root.
            DependencyObject d = obj as DependencyObject;
            if (d != null) {
                scope = NameScope.GetNameScope(d);
            }

            return scope;
        }

        /// <summary>
        /// Registration and removal are passed to the FrameworkElement methods of the same name and
        /// do not use FindScope.
        /// </summary>
        void INameScope.RegisterName(String name, Object scopedElement) {
            this.RegisterName(name, scopedElement);
        }
        
        void INameScope.UnregisterName(String name) {
            this.UnregisterName(name);
        }

        #endregion

    }
}
