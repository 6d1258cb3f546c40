namespace Alrivel.Menhir.Base
{
    [System.Serializable]
    public struct SizeTank<T> where T : struct
    {
        public SizeTank(T width, T height)
        {
            Width = width;
            Height = height;
        }

        public T Width { get; set; }
        public T Height { get; set; }
    }
}
