/*
 * Shows a login prompt as a dialog layer and passes the entered credentials back to the pending
 * login request. Open stores the request, clears the username and password, and publishes the
 * request's realm and host through read-only properties. The username box is found in the content
 * template when the layer loads, and the password box is looked up again in Login. Login copies
 * both values into the request, signals the response and closes the layer, and the response
 * command calls Login and is always allowed to run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
    internal class WebControlLoginLayer : WebControlDialogLayer
    {
        public const string PasswordTextBox = "PasswordTextBox";
        public const string UsernameBox = "UsernameBox";

        /// <summary>
        /// Login must only run after Open has stored a request here, because it reads this field
        /// without a null check.
        /// </summary>
        private LoginRequestEventArgs _responseData;

        private TextBox _usernameBox;

        /// <summary>
        /// Filled by Login from the template, so Open can clear the password only after a Login has
        /// found this box.
        /// </summary>
        private PasswordBox _passwordTextBox;
        
        public static readonly DependencyProperty UsernameProperty =
            DependencyProperty.Register("Username", typeof(string), typeof(WebControlLoginLayer), new FrameworkPropertyMetadata(null, UsernameProperty_PropertyChanged));

        /// <summary>
        /// Realm and Address are read-only to callers, and only Open writes them through these
        /// keys.
        /// </summary>
        private static readonly DependencyPropertyKey realmKey =
            DependencyProperty.RegisterReadOnly("Realm", typeof (string), typeof (WebControlLoginLayer),
            new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty RealmProperty =
            realmKey.DependencyProperty;

        private static readonly DependencyPropertyKey addressKey =
            DependencyProperty.RegisterReadOnly("Address", typeof (string), typeof (WebControlLoginLayer),
                                                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty AddressProperty =
            addressKey.DependencyProperty;

        static WebControlLoginLayer()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(WebControlLoginLayer),
                new FrameworkPropertyMetadata(typeof(WebControlLoginLayer)));
        }

        internal WebControlLoginLayer(UIElementCollection parent)
            : base(parent)
        {
            Loaded += OnLayerLoad;
        }

        public override void Open<T>(T data)
        {
            // Data that is not a LoginRequestEventArgs sets this to null and returns without
            // opening the layer.
            _responseData = data as LoginRequestEventArgs;

            if (_responseData == null)
                return;

            Username = String.Empty;

            if (_passwordTextBox != null)
                _passwordTextBox.Password = String.Empty;

            // Set focus on username box
            if (_usernameBox != null) _usernameBox.Focus();

            // Realm and host come from the request's Info.
            SetValue(realmKey, _responseData.Info.Realm);

            SetValue(addressKey, _responseData.Info.Host);

            base.Open(data);
        }

        public void Login()
        {
            // The username is taken from the dependency property, not read from the text box.
            _responseData.Username = Username;

            ContentPresenter presenter = GetTemplateChild(ContentPresenter) as ContentPresenter;

            if (presenter != null)
                _passwordTextBox = ContentTemplate.FindName(PasswordTextBox, presenter) as PasswordBox;

            if (_passwordTextBox != null)
                _responseData.Password = _passwordTextBox.Password;

            // The request is signalled only after both fields are filled in, and the layer is
            // closed afterwards.
            _responseData.OnResponded();

            base.Close();
        }

        public string Username
        {
            get { return (string) GetValue(UsernameProperty); }
            set { SetValue(UsernameProperty, value); }
        }

        private static void UsernameProperty_PropertyChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
        {
            // A change to Username has no effect beyond storing the value.
        }

        public string Realm
        {
            get { return (string) GetValue(RealmProperty); }
        }

        public string Address
        {
            get { return (string) GetValue(AddressProperty); }
        }

        /// <summary>
        /// Handles Loaded, because the named box inside the content template can only be resolved
        /// once the template has been applied.
        /// </summary>
        private void OnLayerLoad(object sender, RoutedEventArgs e)
        {
            ContentPresenter presenter = GetTemplateChild(ContentPresenter) as ContentPresenter;

            if (presenter != null)
                _usernameBox = (ContentTemplate.FindName(UsernameBox, presenter) as TextBox);

            if (_usernameBox != null)
                _usernameBox.Focus();
        }

        protected override void OnResponse(object sender, ExecutedRoutedEventArgs e)
        {
            // The base handling runs first, and Login then sends the credentials.
            base.OnResponse(sender, e);
            Login();
        }

        protected override void OnCanRespond(object sender, CanExecuteRoutedEventArgs e)
        {
            // The response is allowed even when the username or password is empty.
            e.CanExecute = true;
        }

    }
}
