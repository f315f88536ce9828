/*
 * Maps an image file extension to one of the container format GUID strings declared here, parsing
 * that string into a new Guid on each call.
 */
namespace Awesomium.Windows
{
    using System;
    using System.Runtime.CompilerServices;

    internal static class WicGUID
    {
        public const string ContainerFormatBmp = "0af1d87e-fcfe-4188-bdeb-a7906471cbe3";
        public const string ContainerFormatPng = "1b7cfaf4-713f-473c-bbcd-6137425faeaf";
        public const string ContainerFormatIco = "a3a860c4-338f-4c17-919a-fba4b5628f21";
        public const string ContainerFormatJpeg = "19e4a5aa-5662-4fc5-a0c0-1758028e1057";
        public const string ContainerFormatTiff = "163bcc30-e2e9-4f0b-961d-a3e9fdb788a3";
        public const string ContainerFormatGif = "1f8a5601-7d4d-4cbd-9c82-1bc8d4eeb9a5";
        public const string ContainerFormatWmp = "57a37caa-367a-4540-916b-f183c5093a4b";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Guid GetContainerForExtension(string ext)
        {
            // Matching is exact and case-sensitive with no leading dot: "png" and "jpg" match,
            // while "PNG", ".png", "jpeg" or "tif" fall through to the default.
            switch (ext)
            {
                case "png":
                    return new Guid(ContainerFormatPng);
                case "bmp":
                    return new Guid(ContainerFormatBmp);
                case "gif":
                    return new Guid(ContainerFormatGif);
                case "ico":
                    return new Guid(ContainerFormatIco);
                case "jpg":
                    return new Guid(ContainerFormatJpeg);
                case "tiff":
                    return new Guid(ContainerFormatTiff);
                case "wmp":
                    return new Guid(ContainerFormatWmp);
                // Any other value, null included, yields the PNG format rather than an error, so
                // callers cannot tell an unknown extension from png.
                default:
                    return new Guid(ContainerFormatPng);
            }
        }
    }
}
