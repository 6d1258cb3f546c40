using System;
using System.Collections.Generic;

namespace Alrivel.Menhir.Net
{
    /// <summary>
    /// Knows the media types of file extensions.
    /// </summary>
    public static class MimeTypes
    {
        private static readonly HashSet<string> ImageExtensions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "bmp", "dib", "emf", "gif", "ico", "jpe", "jpeg", "jpg", "png", "svg", "tif", "tiff", "webp", "wmf"
        };

        /// <summary>
        /// True when the extension ("png", ".png") or the extension of the file name ("a.png")
        /// is that of an image.
        /// </summary>
        public static bool IsImage(string extensionOrFileName)
        {
            if (string.IsNullOrEmpty(extensionOrFileName))
                return false;
            return ImageExtensions.Contains(extensionOrFileName.Substring(extensionOrFileName.LastIndexOf('.') + 1));
        }
    }
}
