using System;
using System.Runtime.InteropServices;

namespace Awesomium.Core {
   /// <summary>
   /// Allowed once per assembly and carries no data. Its presence alone is the mark.
   /// </summary>
   [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
   [ComVisible(true)]
   [Serializable]
   public class ThreadAffinityEnsuredAttribute : Attribute {
    public ThreadAffinityEnsuredAttribute() { }
  }
}
