/*
 * Serializable mutable rectangle with position X, Y and size Width, Height, all of one type T.
 */
namespace Alrivel.Menhir.Base
{
    [System.Serializable]
    public struct RectTank<T>
    {
        public RectTank(T x, T y, T width, T height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public T X { get; set; }
        public T Y { get; set; }
        public T Width { get; set; }
        public T Height { get; set; }
    }
}
