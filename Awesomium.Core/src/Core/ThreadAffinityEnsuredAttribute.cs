using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core {
   /// <summary>
   /// If you need to call any Awesomium.Net method from a non-affine thread
   /// (a thread that isn't the main GUI thread or the same thread from which
   /// you'd created and initialized your <see cref="WebCore"/>), decorate your
   /// main assembly with this attribute. Useful for auto-testing.
   /// Allowed once per assembly and carries no data. Its presence alone is the mark.
   /// <seealso cref="WebCore.Initialize(WebConfig)"/>
   /// </summary>
   [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
   [ComVisible(true)]
   [Serializable]
   public class ThreadAffinityEnsuredAttribute : Attribute {
    public ThreadAffinityEnsuredAttribute() { }
  }
}
