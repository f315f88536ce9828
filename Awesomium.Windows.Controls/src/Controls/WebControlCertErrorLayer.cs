/*
 * Shows a certificate-error overlay by adding itself to the parent element collection it was
 * given, with the error event data as its DataContext, and hides itself by removing itself again.
 * Open and Close keep the IsActive dependency property in step. Setting IsActive to false from
 * outside runs Close through the change callback. Close's own reset of IsActive then causes no
 * second call, because the value is already false.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Awesomium.Core;

namespace Awesomium.Windows.Controls {
  internal class WebControlCertErrorLayer : WebControlLayer {
    /// <summary>
    /// Points the default style key at this type, so a theme style keyed on the class is applied to
    /// it.
    /// </summary>
    static WebControlCertErrorLayer() {
      FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
        typeof(WebControlCertErrorLayer),
        new FrameworkPropertyMetadata(typeof(WebControlCertErrorLayer)));
    }

    internal WebControlCertErrorLayer(UIElementCollection parent)
      : base(parent) {
    }

    public virtual void Open(CertificateErrorEventArgs data) {
      DataContext = data;
      // Removing first means the layer is never in the collection twice and always ends up as the
      // last element. In WebDialogsLayer the last element is the topmost visual.
      if (this.ParentContainer.Contains(this))
        this.ParentContainer.Remove(this);
      this.ParentContainer.Add(this);
      IsActive = true;
      this.Focus();
    }

    public virtual void Close() {
      if (this.ParentContainer.Contains(this)) {
        this.ParentContainer.Remove(this);
      }
      DataContext = null;
      IsActive = false;
    }

    /// <summary>
    /// Identifies the IsActive dependency property
    /// </summary>
    public static readonly DependencyProperty IsActiveProperty =
        DependencyProperty.Register("IsActive", typeof(bool),
          typeof(WebControlCertErrorLayer),
          new FrameworkPropertyMetadata(false, IsActiveChanged));

    /// <summary>
    /// Gets/sets whether the WebControlLayer is active, i.e whether it
    /// is displaying and routing events.
    /// </summary>
    public bool IsActive {
      get { return (bool)GetValue(IsActiveProperty); }
      set { SetValue(IsActiveProperty, value); }
    }

    static void IsActiveChanged(DependencyObject d, 
      DependencyPropertyChangedEventArgs e) {
      var layer = (WebControlCertErrorLayer)d;
      bool isActive = (bool)e.NewValue;

      // Only deactivation matters here. Setting IsActive to true just flags the layer and does not
      // open it, since Open needs the event data.
      if (isActive == false)
        layer.Close();
    }
  }
}
