/*
 * Holds an off-screen Bitmap of fixed size together with a Graphics object that draws into it.
 * Callers draw through Context and then call Render to copy the finished bitmap onto a real
 * surface in one step.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Alrivel.Jade.Drawing
{
    public class DoubleBufferGraphics
    {
        private readonly Graphics _context;

        private readonly Bitmap _memoryBitmap;

        private readonly int _width;

        private readonly int _height;

        public DoubleBufferGraphics(int width, int height)
        {
            _width = width;
            _height = height;

            this._memoryBitmap = new Bitmap(_width, _height);
            this._context = Graphics.FromImage(_memoryBitmap);
        }

        public Graphics Context
        {
            get
            {
                return _context;
            }
        }

        /// <summary>
        /// Copies the full bitmap at 1:1 pixel scale to the top-left corner of the target, covering
        /// _width by _height pixels there.
        /// </summary>
        public void Render(Graphics context)
        {
            context.DrawImage(_memoryBitmap,
                new Rectangle(0, 0, _width, _height),
                0,
                0,
                _width,
                _height,
                GraphicsUnit.Pixel);
        }
    }
}
