namespace Awesomium.Core
{
    /// <summary>
    /// Handles a call of a Javascript function bound to the host and returns its result.
    /// </summary>
    /// <param name="arguments">The arguments passed by the page.</param>
    /// <returns>The value returned to the page.</returns>
    public delegate JSValue JSFunctionHandler(JSValue[] arguments);

    /// <summary>
    /// Handles a call of a Javascript function bound to the host; the page does not wait for a result.
    /// </summary>
    /// <param name="arguments">The arguments passed by the page.</param>
    public delegate void JSFunctionAsyncHandler(JSValue[] arguments);

    /// <summary>
    /// Handles a call of a Javascript method bound to the host and returns its result.
    /// </summary>
    /// <param name="sender">The view whose page made the call.</param>
    /// <param name="e">The call: method name and arguments.</param>
    /// <returns>The value returned to the page.</returns>
    public delegate JSValue JavascriptMethodHandler(object sender, JavascriptMethodEventArgs e);

    /// <summary>
    /// Handles a call of a Javascript method bound to the host; the page does not wait for a result.
    /// </summary>
    /// <param name="sender">The view whose page made the call.</param>
    /// <param name="e">The call: method name and arguments.</param>
    public delegate void JavascriptAsyncMethodHandler(object sender, JavascriptMethodEventArgs e);

    /// <summary>
    /// A routine run inside a Javascript execution context: Javascript objects created while it
    /// runs are released when it ends.
    /// </summary>
    /// <param name="global">The global scope of the page.</param>
    public delegate void JavascriptExecutionContextMethod(Global global);

    /// <summary>
    /// A routine run inside a Javascript execution context, with a state object.
    /// </summary>
    /// <param name="global">The global scope of the page.</param>
    /// <param name="state">The state passed to the routine.</param>
    public delegate void JavascriptExecutionContextMethod<T>(Global global, T state);

    /// <summary>
    /// Handles a Javascript dialog (alert, confirm, prompt) shown by a page.
    /// </summary>
    public delegate void JavascriptDialogEventHandler(object sender, JavascriptDialogEventArgs e);

    /// <summary>
    /// Handles a message sent by page script to the host.
    /// </summary>
    public delegate void JavascriptMessageEventHandler(object sender, JavascriptMessageEventArgs e);

    /// <summary>
    /// Handles a request made by page script to the host (minimize, maximize, restore, exit).
    /// </summary>
    public delegate void JavascriptRequestEventHandler(object sender, JavascriptRequestEventArgs e);
}
