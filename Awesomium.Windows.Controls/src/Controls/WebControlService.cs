using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Awesomium.Windows.Controls
{
	/// <summary>
	/// Provides abstract methods to retreive the attached observable properties.
	/// </summary>
	public static class WebControlService
	{
		/// <summary>
		/// The attached observable <see cref="PageInfoPopup"/> property.
		/// </summary>
		public static readonly DependencyProperty PageInfoPopupProperty;

		/// <summary>
		/// The attached observable <see cref="ShowDesignTimeLogo"/> property.
		/// </summary>
		public static readonly DependencyProperty ShowDesignTimeLogoProperty;

		/// <summary>
		/// The attached observable AdjustToDpi property.
		/// </summary>
		public static readonly DependencyProperty AdjustToDpiProperty;

		/// <summary>
		/// The attached observable <see cref="DialogsStyle"/> property.
		/// </summary>
		public static readonly DependencyProperty DialogsStyleProperty;

		/// <summary>
		/// The attached observable <see cref="PressAndHoldDelay"/> property.
		/// </summary>
		public static readonly DependencyProperty PressAndHoldDelayProperty;

		/// <summary>
		/// Returns the <see cref="WebPageInfoPopup"/> instance attached to the
		/// given element.
		/// </summary>
		/// <param name="element">The element to get the popup from.</param>
		/// <returns>The attached <see cref="WebPageInfoPopup"/>, if any.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WebPageInfoPopup GetPageInfoPopup(FrameworkElement element)
		{
			// Returns null when no popup was attached, because the registered default is null.
			return (WebPageInfoPopup)element.GetValue(PageInfoPopupProperty);
		}

		/// <summary>
		/// Sets or removes the <see cref="WebPageInfoPopup"/> attached to the
		/// given element.
		/// </summary>
		/// <param name="element">The element that will be the popup's placemenet target.</param>
		/// <param name="value">The <see cref="WebPageInfoPopup"/> to attach.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetPageInfoPopup(FrameworkElement element, WebPageInfoPopup value)
		{
			// Setting the value runs PageInfoPopupChanged, which makes element the popup's
			// placement target.
			element.SetValue(PageInfoPopupProperty, value);
		}

		/// <summary>
		/// Called when the attached <see cref="PageInfoPopupProperty"/> changes.
		/// </summary>
		/// <param name="d">The <see cref="DependencyObject"/> whose properties will be modified.</param>
		/// <param name="e">Information about the modification.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void PageInfoPopupChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			// A cleared or null value is ignored, so a popup that is detached keeps its last
			// PlacementTarget.
			var popup = e.NewValue as WebPageInfoPopup;
			// If d is not a UIElement the target becomes null, and the popup places itself with no
			// target element.
			if (popup != null)
				popup.PlacementTarget = d as UIElement;
		}

		/// <summary>
		/// Gets or sets if the default Awesomium logo (OSM-Bot) should be displayed
		/// at design time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[AttachedPropertyBrowsableForType(typeof(WebControl))]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Description("Gets or sets if the default Awesomium logo (OSM-Bot) should be displayed at design time.")]
		public static bool GetShowDesignTimeLogo(WebControl element)
		{
			return (bool)element.GetValue(ShowDesignTimeLogoProperty);
		}

		/// <summary>
		/// Gets or sets if the default Awesomium logo (OSM-Bot) should be displayed
		/// at design time.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[AttachedPropertyBrowsableForType(typeof(WebControl))]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Description("Gets or sets if the default Awesomium logo (OSM-Bot) should be displayed at design time.")]
		public static void SetShowDesignTimeLogo(WebControl element, bool value)
		{
			element.SetValue(ShowDesignTimeLogoProperty, value);
		}

		/// <summary>
		/// Gets if the <see cref="FrameworkElement"/> should adjust the rendering
		/// surface size to the current system DPI and the <see cref="Awesomium.Core.IWebSession.Dpi"/>
		/// associated with the web-view.
		/// </summary>
		/// <param name="element">The DependencyObject from which to read the property value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool GetAdjustToDpi(FrameworkElement element)
		{
			return (bool)element.GetValue(AdjustToDpiProperty);
		}

		/// <summary>
		/// Sets if the <see cref="FrameworkElement"/> should adjust the rendering
		/// surface size to the current system DPI and the <see cref="Awesomium.Core.IWebSession.Dpi"/>
		/// associated with the web-view.
		/// </summary>
		/// <param name="element">The DependencyObject on which to set the property value.</param>
		/// <param name="value">The property value to set.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetAdjustToDpi(FrameworkElement element, bool value)
		{
			element.SetValue(AdjustToDpiProperty, value);
		}

		/// <summary>
		/// Gets the style applied on web-dialogs based on this element.
		/// </summary>
		/// <param name="element">The DependencyObject from which to read the property value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static WebDialogsStyle GetDialogsStyle(DependencyObject element)
		{
			return (WebDialogsStyle)element.GetValue(DialogsStyleProperty);
		}

		/// <summary>
		/// Sets the style applied on web-dialogs based on this element.
		/// </summary>
		/// <param name="element">The DependencyObject on which to set the property value.</param>
		/// <param name="value">The property value to set.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDialogsStyle(DependencyObject element, WebDialogsStyle value)
		{
			element.SetValue(DialogsStyleProperty, value);
		}

		/// <summary>
		/// Gets the delay time (in milliseconds) for a press-and-hold gesture to cancel
		/// a touch manipulation and promote touch to mouse events. The default 1000.
		/// </summary>
		/// <param name="element">The DependencyObject from which to read the property value.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[AttachedPropertyBrowsableForType(typeof(WebControl))]
		[AttachedPropertyBrowsableForType(typeof(WebViewPresenter))]
		[Description("Gets or sets the delay time (in milliseconds) for a press-and-hold gesture to cancel a touch manipulation and promote touch to mouse events. The default 1000.")]
		public static int GetPressAndHoldDelay(DependencyObject element)
		{
			// The value is the element's own setting, or else one inherited from an ancestor, or
			// else the default 1000.
			return (int)element.GetValue(PressAndHoldDelayProperty);
		}

		/// <summary>
		/// Sets the delay time (in milliseconds) for a press-and-hold gesture to cancel
		/// a touch manipulation and promote touch to mouse events. The default 1000.
		/// </summary>
		/// <param name="element">The DependencyObject on which to set the property value.</param>
		/// <param name="value">The property value to set.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[AttachedPropertyBrowsableForType(typeof(WebControl))]
		[AttachedPropertyBrowsableForType(typeof(WebViewPresenter))]
		[Description("Gets or sets the delay time (in milliseconds) for a press-and-hold gesture to cancel a touch manipulation and promote touch to mouse events. The default 1000.")]
		public static void SetPressAndHoldDelay(DependencyObject element, int value)
		{
			// A value below 10 fails validation and throws instead of being stored.
			element.SetValue(PressAndHoldDelayProperty, value);
		}

		/// <summary>
		/// Verifies that a time period for the PressAndHoldDelay
		/// attached-property is set to at least 10 ms to give the framework
		/// a chance to cancel the event.
		/// </summary>
		/// <param name="value">Delay to confirm.</param>
		/// <returns><see langword="true"/> if the delay is at least 10 ms, <see langword="false"/> otherwise.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool VerifyPressAndHoldDelay(object value)
		{
			// The unboxing cast is safe only because WPF runs this callback for values already
			// checked against the registered int type.
			var delay = (int)value;

			return delay >= 10;
		}

		/// <summary>
		/// Static-constructor for <see cref="WebControlService"/>.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WebControlService()
		{
			// The owner type is WebControl, so these attached properties are keyed to WebControl
			// even though this static class declares them. AdjustToDpi, DialogsStyle and
			// PressAndHoldDelay use Inherits, so a value set on an ancestor flows down the visual
			// tree to every descendant that does not set its own.
			AdjustToDpiProperty = DependencyProperty.RegisterAttached("AdjustToDpi", typeof(bool), typeof(WebControl),
				new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));
			DialogsStyleProperty = DependencyProperty.RegisterAttached("DialogsStyle", typeof(WebDialogsStyle), typeof(WebControl),
				new FrameworkPropertyMetadata(WebDialogsStyle.Classic, FrameworkPropertyMetadataOptions.Inherits));
			// No Inherits here, so a popup attaches to one element only; the callback keeps the
			// popup's PlacementTarget pointing at that element.
			PageInfoPopupProperty = DependencyProperty.RegisterAttached("PageInfoPopup", typeof(WebPageInfoPopup), typeof(WebControl),
				new FrameworkPropertyMetadata(null, new PropertyChangedCallback(PageInfoPopupChanged)));
			// VerifyPressAndHoldDelay is the validate callback: WPF rejects any value below 10
			// with an ArgumentException before it is stored, so 5 throws while 10 and the default
			// 1000 pass. It also runs on the default, which therefore must stay at 10 or more.
			PressAndHoldDelayProperty = DependencyProperty.RegisterAttached("PressAndHoldDelay", typeof(int), typeof(WebControl),
				new FrameworkPropertyMetadata(1000, FrameworkPropertyMetadataOptions.Inherits), VerifyPressAndHoldDelay);

			// Plain PropertyMetadata without Inherits, so the logo flag applies only to the
			// element it is set on and defaults to true.
			ShowDesignTimeLogoProperty = DependencyProperty.RegisterAttached("ShowDesignTimeLogo", typeof(bool), typeof(WebControl),
				new PropertyMetadata(true));
		}
	}
}
