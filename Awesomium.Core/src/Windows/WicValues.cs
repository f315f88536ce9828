/*
 * Holds WIC-related constants; the vendor GUID is built once, by the static constructor, on first
 * use of the class.
 */
namespace Awesomium.Windows
{
    #region Using Directives

    using System;
    using System.Runtime.CompilerServices;

    #endregion

    internal static class WicValues
    {
        public static readonly Guid GUID_VendorMicrosoft;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WicValues()
        {
            GUID_VendorMicrosoft = new Guid(0xF0E749CA, 0xEDEF, 0x4589, 0xA7, 0x3A, 0xEE, 0x0E, 0x62, 0x6A, 0x2A, 0x2B);
        }

        /// <summary>
        /// As a const, its value is compiled into each caller.
        /// </summary>
        public const UInt32 WINCODEC_SDK_VERSION = 0x0236;
    }
}
