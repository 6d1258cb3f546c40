using System.Drawing.Imaging;

namespace Alrivel.Jade.Drawing
{
    /// <summary>
    /// Image attributes for drawing images in another look.
    /// </summary>
    public static class ImageExtender
    {
        private static ImageAttributes _grayscaleAttributes;

        /// <summary>
        /// Draws an image in gray, with the luminance weights of ITU-R BT.601; alpha is kept.
        /// </summary>
        public static ImageAttributes GrayscaleAttributes
        {
            get
            {
                if (_grayscaleAttributes == null)
                {
                    ColorMatrix matrix = new ColorMatrix(new[]
                    {
                        new[] { 0.299f, 0.299f, 0.299f, 0, 0 },
                        new[] { 0.587f, 0.587f, 0.587f, 0, 0 },
                        new[] { 0.114f, 0.114f, 0.114f, 0, 0 },
                        new[] { 0f, 0, 0, 1, 0 },
                        new[] { 0f, 0, 0, 0, 1 },
                    });
                    ImageAttributes attributes = new ImageAttributes();
                    attributes.SetColorMatrix(matrix);
                    _grayscaleAttributes = attributes;
                }
                return _grayscaleAttributes;
            }
        }
    }
}
