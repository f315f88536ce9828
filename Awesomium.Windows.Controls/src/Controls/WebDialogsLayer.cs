/*
 * Decorates a single Child with extra overlay elements kept in its own UIElementCollection, which
 * layers reach through Layers and add themselves to. Visual index 0 is the Child and indexes 1 to
 * n map to the layers, so the layers draw above the child in collection order. Layers are measured
 * and arranged to the decorator's full size, but only once the decorator has a visual parent.
 * DialogsStyle reuses the property registered on WebControlService through AddOwner, with a
 * default of MetroLight.
 */
using Awesomium.Core;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Awesomium.Windows.Controls {
  /// <summary>
  /// Represents a decoration layer used to display predefined dialogs (such
  /// as JavaScript and Login dialogs).
  /// </summary>
  [Description("Represents a decoration layer used to display predefined " +
    "dialogs (such as JavaScript and Login dialogs).")]
  [DefaultBindingProperty("DialogsStyle")]
  public sealed class WebDialogsLayer : Decorator {
    private readonly UIElementCollection root;

    public WebDialogsLayer() {
      // Passing this as both visual and logical parent makes every element added to the collection
      // a child of this decorator.
      this.root = new UIElementCollection(this, this);
    }

    internal UIElementCollection Layers {
      get { return this.root; }
    }

    private void NotifyElements() {
      foreach (UIElement element in root)
        element.InvalidateVisual();
    }

    protected override Visual GetVisualChild(int index) {
      var child = this.Child;
      // With no Child the count is 0, so layers are neither counted nor reachable. For example, a
      // Child with two layers gives a count of 3, and index 2 returns root[1].
      if (child == null)
        throw new ArgumentOutOfRangeException("index");
      if (index == 0)
        return child;
      return root[index - 1];
    }

    protected override Size ArrangeOverride(Size finalSize) {
      var size = base.ArrangeOverride(finalSize);

      // Each layer gets a rectangle at the origin with the full final size, so overlays cover the
      // whole decorated area whatever the Child's own arrangement.
      if (VisualTreeHelper.GetParent(this) != null) {
        foreach (UIElement element in root)
          element.Arrange(new Rect(finalSize));
      }
      return size;
    }

    protected override Size MeasureOverride(Size constraint) {
      var size = base.MeasureOverride(constraint);

      if (VisualTreeHelper.GetParent(this) != null) {
        foreach (UIElement element in root)
          element.Measure(constraint);

        // Every measure pass also invalidates each layer's rendering, so overlays redraw when the
        // layout changes.
        NotifyElements();
      }

      return size;
    }

    protected override int VisualChildrenCount {
      get { return Child != null ? this.root.Count + 1 : 0; }
    }

    /// <summary>
    /// Defines the dependency property for the <see cref="DialogsStyle"/> 
    /// property.
    /// </summary>
    public static readonly DependencyProperty DialogsStyleProperty =
      WebControlService.DialogsStyleProperty
        .AddOwner(typeof(WebDialogsLayer), 
                  new FrameworkPropertyMetadata(
                    WebDialogsStyle.MetroLight,
                    new PropertyChangedCallback(DialogsStyleChanged))
                  );

    /// <summary>
    /// Gets or sets the style of the dialogs.
    /// </summary>
    [Description("Gets or sets the style of the dialogs.")]
    [Category("Appearance")]
    [DefaultValue(typeof(WebDialogsStyle), "MetroLight")]
    public WebDialogsStyle DialogsStyle {
      get { return (WebDialogsStyle)this.GetValue(DialogsStyleProperty); }
      set { this.SetValue(DialogsStyleProperty, value); }
    }

    static void DialogsStyleChanged(DependencyObject d,
      DependencyPropertyChangedEventArgs e) {
      // The callback has no effect on layout or layers; it only writes a debug message.
      AweDebug.Print("DialogsStyle for WebDialogsLayer Changed");
    }
  }
}
