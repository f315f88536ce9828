/*
 * Rebuilds StackTrace from this exception's frames on each read, skipping the first two and
 * leaving out file details.
 */
using System;
using System.Diagnostics;

namespace Awesomium.Core
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    internal partial class AweObjectDisposedException : ObjectDisposedException
    {
		public override string StackTrace
		{
			get
			{
				return new StackTrace(this, 2, false).ToString();
			}
		}
    }
}
