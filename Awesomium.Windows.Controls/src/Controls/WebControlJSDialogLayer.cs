using Awesomium.Core;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Awesomium.Windows.Controls
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal class WebControlJSDialogLayer : WebControlDialogLayer
    {
        public const string PromptBox = "PromptBox";

        // The internal event data.
        private JavascriptDialogEventArgs _eventData;

        /// <summary>
        /// The flag properties are read-only outside this class and are set only through their keys
        /// in Open.
        /// </summary>
        private static readonly DependencyPropertyKey HasPromptFieldPropertyKey =
            DependencyProperty.RegisterReadOnly("HasPromptField", typeof(Boolean), typeof(WebControlJSDialogLayer),
            new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty HasPromptFieldProperty =
            HasPromptFieldPropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey HasMessagePropertyKey =
            DependencyProperty.RegisterReadOnly("HasMessage", typeof(Boolean), typeof(WebControlJSDialogLayer),
            new FrameworkPropertyMetadata(false));
        public static readonly DependencyProperty HasMessageProperty =
            HasMessagePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey FrameURLPropertyKey =
            DependencyProperty.RegisterReadOnly("FrameURL", typeof(String), typeof(WebControlJSDialogLayer),
            new FrameworkPropertyMetadata(null));
        public static readonly DependencyProperty FrameURLProperty =
            FrameURLPropertyKey.DependencyProperty;

        public static readonly DependencyProperty PromptProperty =
            DependencyProperty.Register("Prompt", typeof(String), typeof(WebControlJSDialogLayer),
            new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnPromptChanged)));


        static WebControlJSDialogLayer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebControlJSDialogLayer),
                new FrameworkPropertyMetadata(typeof(WebControlJSDialogLayer)));
        }

        internal WebControlJSDialogLayer(UIElementCollection parent)
            : base(parent)
        {
            // Focus given to the layer itself (by Open) moves on to the prompt box when the dialog
            // asks for one; focus reaching its buttons or the box is left where it lands.
            GotFocus += (s, e) => { if (e.OriginalSource == this) OnGotFocus(s, e); };
        }

        /// <summary>
        /// Opens this layer (makes it visible) with the specified event arguments.
        /// </summary>
        public override void Open<T>(T data)
        {
            // Any other argument type leaves _eventData null, and the check below then rejects it
            // before any property is set.
            _eventData = data as JavascriptDialogEventArgs;

            if (_eventData == null)
                throw new ArgumentException("The provided event data must be of type: Awesomium.Core.JavascriptDialogEventArgs", "data");

            // Set up the appropriate dialog layer flags for our request, indicating what elements will be present
            // when this layer is shown.
            HasOKButton = Awesomium.Core.Utilities.FlagDefined(_eventData.DialogFlags, JSDialogFlags.HasOKButton);
            HasCancelButton = Awesomium.Core.Utilities.FlagDefined(_eventData.DialogFlags, JSDialogFlags.HasCancelButton);

            // If we should have a message, set the description to the requested message.
            if (Awesomium.Core.Utilities.FlagDefined(_eventData.DialogFlags, JSDialogFlags.HasMessage))
            {
                SetValue(MessageProperty, _eventData.Message);
            }

            SetValue(HasPromptFieldPropertyKey, Awesomium.Core.Utilities.FlagDefined(_eventData.DialogFlags, JSDialogFlags.HasPromptField));
            SetValue(HasMessagePropertyKey, Awesomium.Core.Utilities.FlagDefined(_eventData.DialogFlags, JSDialogFlags.HasMessage));
            // FrameURL is stored as a string so the template can bind to it directly.
            SetValue(FrameURLPropertyKey, _eventData.FrameURL.ToString());

            // Set the prompt to the provided default prompt.
            SetValue(PromptProperty, _eventData.DefaultPrompt);

            // The base Open is called last, so every flag and value is already set when the layer
            // becomes visible.
            base.Open(data);
        }

        /// <summary>
        /// Whether or not this dialog layer requires a prompt field.
        /// </summary>
        /// <remarks>The value of this property determines whether or not the prompt field is shown.</remarks>
        public Boolean HasPromptField
        {
            get { return (Boolean)GetValue(HasPromptFieldProperty); }
        }

        /// <summary>
        /// Whether or not this dialog layer has a custom message.
        /// </summary>
        /// <remarks>The value of this property determines whether or not the message box is shown.</remarks>
        public Boolean HasMessage
        {
            get { return (Boolean)GetValue(HasMessageProperty); }
        }

        /// <summary>
        /// The URL of the calling frame.
        /// </summary>
        public String FrameURL
        {
            get { return (String)GetValue(FrameURLProperty); }
        }

        /// <summary>
        /// The prompt text.
        /// </summary>
        public String Prompt
        {
            get { return (String)GetValue(PromptProperty); }
            set { SetValue(PromptProperty, value); }
        }

        private static void OnPromptChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private void OnGotFocus(Object sender, RoutedEventArgs e)
        {
            ContentPresenter presenter = null;
            TextBox targetBox = null;

            // The prompt text box is looked up only when the dialog asks for a prompt field.
            // Otherwise focus stays where it landed.
            if (Awesomium.Core.Utilities.FlagDefined(_eventData.DialogFlags, JSDialogFlags.HasPromptField))
            {
                presenter = this.GetTemplateChild(ContentPresenter) as ContentPresenter;

                // The template part or the named box may be missing, so each lookup is checked for
                // null before the box gets focus.
                if (presenter != null)
                    targetBox = ContentTemplate.FindName(PromptBox, presenter) as TextBox;
            }

            if (targetBox != null)
            {
                targetBox.Focus();
                // Selecting all of the text means typing replaces the default prompt instead of
                // adding to it.
                targetBox.SelectAll();
            }
        }

        protected override void OnResponse(Object sender, ExecutedRoutedEventArgs e)
        {
            // The base handler runs first, before the prompt and response are written to the event
            // data.
            base.OnResponse(sender, e);

            // The prompt is copied into the event data before OnResponded is raised, so the page
            // receives the text as it stands at the moment of answering. Close runs last, after
            // the answer has been passed back.
            _eventData.Prompt = Prompt;
            _eventData.OnResponded();

            this.Close();
        }

        protected override void OnCanRespond(Object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter is Boolean)
                e.CanExecute = !(Boolean)e.Parameter ? true : (!HasPromptField || !String.IsNullOrEmpty(Prompt));
        }
    }
}
