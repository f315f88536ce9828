using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;

namespace Awesomium.Windows.Data {
    /// <summary>
    /// Provides functionality to bind a <see cref="Uri"/> object to the "Source" 
    /// property of a <see cref="WebControl.WebView.Source"/>.
    /// </summary>
    /// <remarks>
    /// This class acts as a wrapper for a standard <see cref="Binding"/> class which 
    /// automatically wraps the binding with a <see cref="UriValueConverter"/> and 
    /// sets up some common required properties (such as the <see 
    /// cref="Binding.Mode"/> and <see cref="Binding.UpdateSourceTrigger"/>).
    /// </remarks>
    [MarkupExtensionReturnType(typeof(object))]
    public class SourceBinding : MarkupExtension, IWeakEventListener {

        /// <summary>
        /// Holds the Uri converter.
        /// </summary>
        UriValueConverter uriConverter;

        /// <summary>
        /// Holds the base binding for this extension.
        /// </summary>
        Binding innerBinding;

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceBinding"/> class.
        /// </summary> 
        public SourceBinding() {
        }

        /// <summary>
        /// When implemented in a derived class, returns an object that is 
        /// provided as the value of the target property for this markup 
        /// extension.
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        /// <remarks>
        /// This method returns the value of the markup extension.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.SuppressMessage(
            "Microsoft.Design",
            "CA1062:Validate arguments of public methods",
            MessageId="0"
        )]
        public override object ProvideValue(IServiceProvider serviceProvider) {
            // serviceProvider is not null-checked; a null provider throws NullReferenceException
            // here rather than ArgumentNullException.
            var targetProvider = serviceProvider.GetService(
                typeof(IProvideValueTarget)) as IProvideValueTarget;

            // Without a value-target service there is nothing to bind to, so the extension yields
            // null instead of throwing.
            if (targetProvider == null)
                return null;

            var obj = targetProvider.TargetObject as DependencyObject;
            var p = targetProvider.TargetProperty as DependencyProperty;

            // The target is not a DependencyObject yet; return the 
            // extension itself.
            if ((p != null) && (obj == null))
                return this;

            // Reached when the property is not a DependencyProperty, such as a CLR property or a
            // setter, which a Binding cannot target.
            if ((p == null) || (obj == null)) {
                throw new NotSupportedException(String.Format(
                    "The property '{0}' on target '{1}' is not valid for a SourceBinding. The SourceBinding target must be a DependencyObject, and the target property must be a DependencyProperty.",
                    targetProvider.TargetProperty,
                    targetProvider.TargetObject
                ));
            }

            // Create the inner binding
            uriConverter = Converter ?? new UriValueConverter();
            // The path is fixed to "Source", so whatever the source resolves to must expose a
            // Source property for the converter to map.
            innerBinding = new Binding("Source") {
                Converter = uriConverter,
                ConverterParameter = ConverterParameter,
                Mode = Mode
            };

            // ElementName, RelativeSource and Source are copied only when set, because a Binding
            // throws if more than one source kind is assigned.
            if (this.ElementName != null) {
                innerBinding.ElementName = this.ElementName;
            }
            if (this.RelativeSource != null) {
                innerBinding.RelativeSource = this.RelativeSource;
            }
            // Set the inner binding's source
            if (Source != null)
                innerBinding.Source = Source;

            // The focus, Enter and selection behaviour applies only to a TextBox target; any other
            // target gets a plain binding with the default trigger.
            if (obj is TextBox) {
                if (DoNotHandleUserInput)
                {
                    // Every keystroke is pushed to the source, so the browser navigates on each
                    // partial address.
                    innerBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
                }
                else
                {
                    // Update only when the user commits the input.
                    innerBinding.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;

                    // Watch the user's input in the TextBox.
                    var t = (UIElement)obj;
                    // Weak listeners do not keep this extension alive through the TextBox, but the
                    // attached property set below does, so the extension lives as long as the
                    // TextBox.
                    InputEventManager.AddListener(t, InputEventType.KeyDown, this);
                    InputEventManager.AddListener(t, InputEventType.LostKeyboardFocus, 
                        this);
                    // The three pointer preview events share one handler, which focuses the box on
                    // the first press so the full selection made on focus is kept.
                    InputEventManager.AddListener(t, InputEventType.PreviewMouseLeftButtonDown, this);
                    InputEventManager.AddListener(t, InputEventType.PreviewStylusButtonDown, this);
                    InputEventManager.AddListener(t, InputEventType.PreviewTouchDown, this);
                    InputEventManager.AddListener(t, InputEventType.GotKeyboardFocus, this);

                    // Save a reference to this binding on the target.
                    SetSourceBinding(obj, this);
                }
            }

            // The wrapped binding resolves against the same target, so the returned value is its
            // BindingExpression, or the Binding itself in a template.
            return innerBinding.ProvideValue(serviceProvider);
        }


        /// <summary>
        /// Returns true if is a valid inner property change.
        /// </summary>
        /// <remarks>
        /// The expression is accepted if its parent binding is the inner 
        /// binding, or if it uses the same converter and matches the inner 
        /// binding's element name, mode, path, relative source and source.
        /// </remarks>
        private bool IsInnerBindingPropertyChange(BindingExpression e) {
            // False means "not our binding"; any exception while comparing is swallowed and
            // treated the same way.
            var result = false;
            try {
                if (e == null) {
                    result = false;
                } else if (e.ParentBinding == null) {
                    result = false;
                } else if (e.ParentBinding == innerBinding) {
                    result = true;
                } else if (e.ParentBinding.Converter == innerBinding.Converter) {
                    // Covers expressions whose ParentBinding is not this instance, such as a copy
                    // created from a template, by matching on the converter and every source
                    // setting. Path compares only the path string, not its parameters.
                    result = (e.ParentBinding.ElementName == innerBinding.ElementName) && 
                        (e.ParentBinding.Mode == innerBinding.Mode) && 
                        (e.ParentBinding.Path.Path == innerBinding.Path.Path) && 
                        (e.ParentBinding.RelativeSource == innerBinding.RelativeSource) && 
                        (e.ParentBinding.Source == innerBinding.Source);
                } else {
                    result = false;
                }
            } catch {
                result = false;
            }
            return result;
        }

#region IWeakEventListener members
        /// <summary>
        /// Receives events from the centralized event manager.
        /// </summary>
        /// <remarks>
        /// This method is responsible for managing events in WeakEventManagers.
        /// All WeakEvents are stored in a centralized object (WeakEventManager).
        /// The manager is then in charge of removing the associated events and
        /// eventhandlers from memory.
        /// </remarks>
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e) {
            // The casts assume the senders and arguments from the listeners registered in
            // ProvideValue; any other routed argument type throws InvalidCastException.
            var re = (RoutedEventArgs)e;

            // The listeners are only added to a TextBox, so the sender is
            // always a TextBox.
            var textBox = (TextBox)sender;

            BindingExpression sourceBinding;

            // The dispatch matches on event names, so the names registered in ProvideValue and
            // these case labels must stay identical.
            switch (re.RoutedEvent.Name)
            {
                case "KeyDown":

                    // If pressing Enter while focused on the TextBox, then
                    // do a source update.
                    var ke = (KeyEventArgs)e;
                    // Because the trigger is Explicit, Enter is the only key press that pushes the
                    // typed text to the source.
                    if (ke.Key == Key.Enter) {
                        sourceBinding = BindingOperations.GetBindingExpression(
                            textBox, System.Windows.Controls.TextBox.TextProperty);

                        // Checks that the Text binding is still this extension's binding before
                        // acting on it; if the binding was replaced, Enter does nothing.
                        if (IsInnerBindingPropertyChange(sourceBinding)) {
                            // Make the source of this binding update.
                            sourceBinding.UpdateSource();

                            // Move the focus to the bound element.
                            var source = sourceBinding.DataItem as UIElement;
                            // Taking focus away from the box raises LostKeyboardFocus, which
                            // resumes the converter and refreshes the text.
                            if (source != null)
                                source.Focus();
                        }
                    }
                    break;
                // uriConverter is non-null here because the listeners are only registered after it
                // is assigned.
                case "LostKeyboardFocus":

                    // Resume the converter going from the URL from the View
                    // back to the TextBox
                    uriConverter.Resume();

                    // Refresh the TextBox with the current source.
                    sourceBinding = BindingOperations.GetBindingExpression(
                        textBox, System.Windows.Controls.TextBox.TextProperty);

                    // Text typed but not committed with Enter is discarded by this refresh from
                    // the source.
                    if (IsInnerBindingPropertyChange(sourceBinding)) {
                        sourceBinding.UpdateTarget();
                    }

                    break;
                // While the converter is paused, address changes coming from the browser should
                // not overwrite text the user is editing.
                case "GotKeyboardFocus":

                    // Pause the converter going from the URL from 
                    // the View back to the TextBox.
                    uriConverter.Pause();
                    // Select all text in the TextBox when it gets keyboard
                    // focus.
                    textBox.SelectAll();

                    break;
                case "PreviewMouseLeftButtonDown":
                case "PreviewStylusButtonDown":
                case "PreviewTouchDown":

                    // When the box already has focus, the press is left alone so the caret can be
                    // placed normally.
                    if (!textBox.IsKeyboardFocusWithin)
                    {
                        // Focus the TextBox if it hasn't happened (in
                        // case of a mouse click on the TextBox, this will
                        // prevent it from happening twice).
                        textBox.Focus();
                        // Marking the preview handled stops the default mouse handling, which
                        // would otherwise clear the SelectAll made on focus.
                        re.Handled = true;
                    }

                    break;
            }

            // Returning true tells the weak event manager the event was handled by this listener;
            // returning false would throw for an unexpected event.
            return true;
        }
#endregion

#region Static Members
        /// <summary>
        /// Identifies the attached property holding the 
        /// <see cref="SourceBinding"/> of a target.
        /// </summary>
        internal static readonly DependencyProperty SourceBindingProperty =
            DependencyProperty.RegisterAttached(
                "SourceBinding",
                typeof(SourceBinding),
                typeof(SourceBinding),
                new UIPropertyMetadata(null)
            );

        /// <summary>
        /// Gets the SourceBinding of the specified dependency object.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        internal static SourceBinding GetSourceBinding(DependencyObject obj) {
            // Returns null when no SourceBinding has been set on the object.
            return (SourceBinding)obj.GetValue(SourceBindingProperty);
        }

        /// <summary>
        /// Sets the SourceBinding of the specified dependency object.
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="value"></param>
        internal static void SetSourceBinding(DependencyObject obj, 
            SourceBinding value) {
            obj.SetValue(SourceBindingProperty, value);
        }

        /// <summary>
        /// Gets or sets the name of the element to use as the binding 
        /// source.
        /// </summary>
        [DefaultValue(null)]
        [ConstructorArgument("elementName")]
        public string ElementName {
            // The ConstructorArgument name has no matching constructor parameter, so only property
            // syntax can set this value.
            get { return elementName; }
            set { elementName = value; }
        } string elementName;

        /// <summary>
        /// Gets or sets the binding source by specifying its location 
        /// relative to the position of the binding target.
        /// </summary>
        [DefaultValue(null)]
        public RelativeSource RelativeSource {
            get { return relativeSource; }
            set { relativeSource = value; }
        } RelativeSource relativeSource;

        /// <summary>
        /// Gets or sets the object to be used as a binding source in this 
        /// MarkupExtension SourceBinding instance.
        /// </summary>
        public object Source {
            get { return source; }
            set { source = value; }
        } object source;

        /// <summary>
        /// Gets or sets the BindingMode.
        /// </summary>
        [DefaultValue(BindingMode.Default)]
        public BindingMode Mode {
            get { return mode; }
            set { mode = value; }
        } BindingMode mode;

        /// <summary>
        /// Gets or sets the <see cref="IValueConverter"/> to use.
        /// </summary>
        [DefaultValue(null)]
        public UriValueConverter Converter {
            get { return converter; }
            set { converter = value; }
        } UriValueConverter converter;

        /// <summary>
        /// Gets or sets a parameter to pass to the <see 
        /// cref="Converter"/>.
        /// </summary>
        [DefaultValue(null)]
        public object ConverterParameter {
            get { return converterParameter; }
            set { converterParameter = value; }
        } object converterParameter;

        /// <summary>
        /// Gets or sets whether to leave the user input in the TextBox 
        /// unhandled, updating the source on every change.
        /// </summary>
        [DefaultValue(false)]
        public bool DoNotHandleUserInput
        {
            get { return doNotHandleUserInput; }
            set { doNotHandleUserInput = value; }
        } bool doNotHandleUserInput;
#endregion
    }
}
