using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Awesomium.Core;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Awesomium.Windows.Controls
{
    /// <summary>
    /// Represents the base class for all the dialog boxes used in 
    /// a <see cref="Awesomium.Windows.Controls.WebControl"/>.
    /// </summary>
    [TemplatePart(Name = WebControlDialogLayer.ContentPresenter, Type = typeof(System.Windows.Controls.ContentPresenter))]
    [TemplatePart(Name = WebControlDialogLayer.ContentGrid, Type = typeof(Grid))]
    abstract class WebControlDialogLayer : WebControlLayer
    {
        /// <summary>
        /// Defines the part of the template that serves as a content presenter.
        /// </summary>
        public const string ContentPresenter = "PART_ContentPresenter";

        /// <summary>
        /// Defines the part of the template that serves as 
        /// the main content grid.
        /// </summary>
        public const string ContentGrid = "ContentGrid";

        private static readonly RoutedCommand respondCmd;
        private Grid m_ContentGrid;

        static WebControlDialogLayer()
        {
            MessageProperty = DependencyProperty.Register("Message", typeof(string),
                typeof(WebControlDialogLayer),
                new FrameworkPropertyMetadata(null, MessagePropertyChanged));

            ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource),
                typeof(WebControlDialogLayer), new UIPropertyMetadata(null));

            // The image column defaults to 80 device-independent units.
            ImageColumnWidthProperty = DependencyProperty.Register("ImageColumnWidth", typeof(double),
                typeof(WebControlDialogLayer), new UIPropertyMetadata(80d));

            // The read-only keys are static field initializers, which run before this constructor
            // body, so their public DependencyProperty values are already available here.
            HasOKButtonProperty = HasOKButtonPropertyKey.DependencyProperty;
            HasCancelButtonProperty = HasCancelButtonPropertyKey.DependencyProperty;
            IsActiveProperty = IsActivePropertyKey.DependencyProperty;
            // One shared command serves every dialog instance, and its parameter carries the
            // answer.
            respondCmd = new RoutedCommand("Respond", typeof(WebControlDialogLayer));

            // This makes the control look up a default style keyed by its own type.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(WebControlDialogLayer),
                new FrameworkPropertyMetadata(typeof(WebControlDialogLayer)));
        }

        /// <summary>
        /// Binds the shared <see cref="Respond"/> command to this dialog's response handlers.
        /// </summary>
        internal WebControlDialogLayer(UIElementCollection parent)
            : base(parent)
        {
            CommandBindings.Add(new CommandBinding(Respond, OnResponse, OnCanRespond));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // If the template has no grid with this name, the field stays null and no visibility
            // handler is attached, so the layer never removes itself when hidden.
            m_ContentGrid = GetTemplateChild(ContentGrid) as Grid;

            if (m_ContentGrid != null)
                m_ContentGrid.IsVisibleChanged += ContentGrid_OnVisibilityChanged;
        }

        #region Methods
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Open<T>(T data) where T : DialogEventArgs
        {
            // The data is stored before the layer is shown, so a response during display always
            // finds the current request. DialogEventArgs is stored as CancelEventArgs, and its
            // Cancel flag carries the answer back.
            m_CurrentData = data;

            // Removing before adding keeps the layer in the container only once. Reopening an
            // already shown dialog re-appends it after any layers added since.
            if (ParentContainer.Contains(this))
                ParentContainer.Remove(this);

            ParentContainer.Add(this);
            Focus();
            // IsActive is set true only here and false only in Close. It is set after the layer is
            // added and focused.
            IsActive = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Close()
        {
            // Close does not detach the layer. It is removed later, when the template hides the
            // content grid and the visibility handler runs.
            IsActive = false;
            m_CurrentData = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// This holds the request passed to Open. It is null before the first Open and after Close.
        /// </summary>
        private CancelEventArgs m_CurrentData;

        /// <summary>
        /// The data passed to the dialog layer.
        /// </summary>
        protected CancelEventArgs Data
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_CurrentData; }
        }

        /// <summary>
        /// The command to execute when the user responds.
        /// </summary>
        /// <value>The respond.</value>
        public static RoutedCommand Respond
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return respondCmd; }
        }

        #region Dependency Properties
        #region Message
        /// <summary>
        /// The dependency property for the <see cref="Message"/> property.
        /// </summary>
        public static readonly DependencyProperty MessageProperty;

        /// <summary>
        /// The message to show to the user.
        /// </summary>
        public string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (string)GetValue(MessageProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(MessageProperty, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void MessagePropertyChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
        {
        } 
        #endregion

        #region ImageSource
        /// <summary>
        /// The dependency property for the <see cref="ImageSource"/> property.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty;

        /// <summary>
        /// Gets or sets the corresponding <see cref="System.Windows.Media.ImageSource"/>
        /// used with this Dialog box.
        /// </summary>
        /// <value>The image source.</value>
        public ImageSource ImageSource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(ImageSourceProperty) as ImageSource; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ImageSourceProperty, value); }
        } 
        #endregion

        #region ImageColumnWidth
        /// <summary>
        /// The dependency property for the <see cref="ImageColumnWidth"/>.
        /// </summary>
        public static readonly DependencyProperty ImageColumnWidthProperty;

        /// <summary>
        /// The width of the image section of the Dialog Box.
        /// </summary>
        public double ImageColumnWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (double)GetValue(ImageColumnWidthProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ImageColumnWidthProperty, value); }
        }
        #endregion

        #region HasOKButton
        /// <summary>
        /// The dependency property key for the <see cref="HasOKButton"/> property.
        /// </summary>
        static readonly DependencyPropertyKey HasOKButtonPropertyKey = DependencyProperty.RegisterReadOnly("HasOKButton",
            typeof(bool), typeof(WebControlDialogLayer), new FrameworkPropertyMetadata(true));

        /// <summary>
        /// The dependency property for the <see cref="HasOKButton"/> property.
        /// </summary>
        public static readonly DependencyProperty HasOKButtonProperty;

        /// <summary>
        /// Whether the OK button is visible.
        /// </summary>
        /// <value><c>true</c> if [has OK button]; otherwise, <c>false</c>.</value>
        public bool HasOKButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(HasOKButtonProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { SetValue(HasOKButtonPropertyKey, value); }
        } 
        #endregion

        #region HasCancelButton
        /// <summary>
        /// The dependency property key for the <see cref="HasCancelButton"/> property.
        /// </summary>
        static readonly DependencyPropertyKey HasCancelButtonPropertyKey = DependencyProperty.RegisterReadOnly("HasCancelButton",
            typeof(bool), typeof(WebControlDialogLayer), new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The dependency property for the <see cref="HasCancelButton"/> property.
        /// </summary>
        public static readonly DependencyProperty HasCancelButtonProperty;

        /// <summary>
        /// Whether the Cancel button is visible.
        /// </summary>
        /// <value><c>true</c> if [has cancel button]; otherwise, <c>false</c>.</value>
        public bool HasCancelButton
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(HasCancelButtonProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { SetValue(HasCancelButtonPropertyKey, value); }
        }
        #endregion
        #region IsActive
        /// <summary>
        /// The dependency property key for the <see cref="WebControlDialogLayer.IsActive" /> property.
        /// </summary>
        static readonly DependencyPropertyKey IsActivePropertyKey = DependencyProperty.RegisterReadOnly("IsActive",
            typeof(bool), typeof(WebControlDialogLayer), new FrameworkPropertyMetadata(false));
        /// <summary>
        /// The dependency property for the <see cref="IsActive"/> property.
        /// </summary>
        public static readonly DependencyProperty IsActiveProperty;

        /// <summary>
        /// Specifies whether this <see cref="WebControlDialogLayer"/> is
        /// <b>active</b>.
        /// </summary>
        /// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
        public bool IsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsActiveProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { SetValue(IsActivePropertyKey, value); }
        }
        #endregion
        #endregion
        #endregion

        #region Events/Handlers
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ContentGrid_OnVisibilityChanged(object c, DependencyPropertyChangedEventArgs e)
        {
            // if the content grid is no longer visible, remove
            // the layer from its parent container
            if (m_ContentGrid.Visibility != Visibility.Visible && ParentContainer.Contains(this))
                ParentContainer.Remove(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnResponse(object sender, ExecutedRoutedEventArgs e)
        {
            // Close clears the data, so a response that arrives after the dialog is closed is
            // ignored rather than written to a finished request.
            if (Data == null)
                return;

            // A true parameter means the user accepted, so Cancel becomes false; false sets Cancel
            // to true. Any non-bool parameter leaves Cancel unchanged.
            if (e.Parameter is bool)
                Data.Cancel = !(bool)e.Parameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCanRespond(object sender, CanExecuteRoutedEventArgs e)
        {
            // Both answers can be given: true accepts, false cancels.
            if (e.Parameter is bool)
                e.CanExecute = true;
        }
        #endregion
    }
}
