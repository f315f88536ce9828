using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Awesomium.Core;

namespace Awesomium.Windows.Controls
{
	/// <summary>
	/// Represents a WPF control that displays information about the web page currently loaded
	/// in a view.
	/// </summary>
	[DefaultBindingProperty("View")]
	[Description("Represents a WPF control that displays information about the web page currently loaded in a view.")]
	public class WebPageInfoControl : Control
	{
		/// <summary>
		/// Identifies the <see cref="WebPageInfoControl.Popup"/> dependency property.
		/// </summary>
		internal static readonly DependencyProperty PopupProperty;
		/// <summary>
		/// Identifies the <see cref="WebPageInfoControl.View"/> dependency property.
		/// </summary>
		public static readonly DependencyProperty ViewProperty;

		/// <summary>
		/// Gets or sets the <see cref="WebPageInfoPopup"/> which will display this page info.
		/// </summary>
		internal WebPageInfoPopup Popup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (WebPageInfoPopup)this.GetValue(PopupProperty); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.SetValue(PopupProperty, value); }
		}

		/// <summary>
		/// Called when the <see cref="WebPageInfoControl.Popup"/> dependency property has changed.
		/// </summary>
		/// <param name="c">The <see cref="WebPageInfoControl"/> instance whose dependency
		/// properties will be modified.</param>
		/// <param name="e">Information about the modification.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnPopupPropertyChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
		{
		}

		/// <summary>
		/// Gets or sets the view from where to receive information about the current loaded
		/// web-page.
		/// </summary>
		[Browsable(false)]
		public IWebView View
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (IWebView)this.GetValue(ViewProperty); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { this.SetValue(ViewProperty, value); }
		}

		/// <summary>
		/// Called when the <see cref="WebPageInfoControl.View"/> dependency property has changed.
		/// </summary>
		/// <param name="c">The <see cref="WebPageInfoControl"/> instance whose dependency
		/// properties will be modified.</param>
		/// <param name="e">Information about the modification.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void OnViewPropertyChanged(DependencyObject c, DependencyPropertyChangedEventArgs e)
		{
			var @this = (WebPageInfoControl)c;

			// Clearing the local DataContext reverts to the overridden default WebPageInfo.Empty,
			// so info from the previous view is never shown for the new one.
			@this.ClearValue(WebPageInfoControl.DataContextProperty);

			// Unsubscribing from the old view stops a replaced view from updating this control and
			// from keeping it alive through the event handler.
			if (e.OldValue != null)
				((IWebView)e.OldValue).ShowPageInfo -= @this.OnShowPageInfo;

			if (e.NewValue != null)
				((IWebView)e.NewValue).ShowPageInfo += @this.OnShowPageInfo;
		}

		/// <summary>
		/// Updates the current <see cref="WebPageInfo"/> whenever the <see cref="WebPageInfoControl.View"/>
		/// raises the <see cref="IWebView.ShowPageInfo"/> event.
		/// </summary>
		/// <param name="sender">The <see cref="IWebView"/> that sent the notification.</param>
		/// <param name="e">Information about the event.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnShowPageInfo(object sender, PageInfoEventArgs e)
		{
			// While an attached popup is open, new page info goes to the popup's DataContext so
			// the text shown there stays current; otherwise it goes to the control itself.
			if (this.Popup == null || !this.Popup.IsOpen)
				this.DataContext = e.Info;
			else
				this.Popup.DataContext = e.Info;
		}

		/// <summary>
		/// Initializes the static members of the <see cref="WebPageInfoControl"/> class.
		/// </summary>
		static WebPageInfoControl()
		{
			// The control is focusable by default, overriding the Control default.
			FocusableProperty.OverrideMetadata(typeof(WebPageInfoControl), new FrameworkPropertyMetadata(true));
			// Pointing DefaultStyleKey at this type makes WPF look up the control's theme style by
			// this type.
			DefaultStyleKeyProperty.OverrideMetadata(typeof(WebPageInfoControl), new FrameworkPropertyMetadata(typeof(WebPageInfoControl)));
			// With an Empty default the template bindings always have a WebPageInfo to read, even
			// before any view raises ShowPageInfo.
			DataContextProperty.OverrideMetadata(typeof(WebPageInfoControl), new FrameworkPropertyMetadata(WebPageInfo.Empty));

			ViewProperty = DependencyProperty.Register("View", typeof(IWebView), typeof(WebPageInfoControl),
				new FrameworkPropertyMetadata(null, OnViewPropertyChanged));
			PopupProperty = DependencyProperty.Register("Popup", typeof(WebPageInfoPopup), typeof(WebPageInfoControl),
				new FrameworkPropertyMetadata(null, OnPopupPropertyChanged));
		}
	}
}
