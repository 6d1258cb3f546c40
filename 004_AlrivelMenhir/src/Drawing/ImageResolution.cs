/*
 * An immutable pair of horizontal and vertical resolutions. The single-value constructor sets both
 * axes to the same value.
 */
namespace Alrivel.Menhir.Drawing
{
	public struct ImageResolution<T> where T : struct
	{
		public ImageResolution(T value)
		{
			Horizontal = value;
			Vertical = value;
		}

		public ImageResolution(T horizontal, T vertical)
		{
			Horizontal = horizontal;
			Vertical = vertical;
		}

		public T Horizontal { get; private set; }
		public T Vertical { get; private set; }
	}
}
