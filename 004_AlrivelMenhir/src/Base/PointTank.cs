/*
 * Serializable mutable pair of X and Y values of any one type T.
 */
namespace Alrivel.Menhir.Base
{
    [System.Serializable]
    public struct PointTank<T>
    {
        public PointTank(T x, T y)
        {
            X = x;
            Y = y;
        }

        public T X { get; set; }
        public T Y { get; set; }
    }
}
