/*
 * Supplies DIN A0 to A6 paper sizes in centimetres, each given as width less than height, plus
 * helpers that swap the two sides to force portrait or landscape orientation. Every property read
 * builds a new size value.
 */
namespace Alrivel.Menhir.Drawing
{
	using Alrivel.Menhir.Base;


	public static class DinFormats
	{
		public static SizeTank<float> DinA0Centimeter { get { return new SizeTank<float>(84.1F, 118.9F); } }
		public static SizeTank<float> DinA1Centimeter { get { return new SizeTank<float>(59.4F, 84.1F); } }
		public static SizeTank<float> DinA2Centimeter { get { return new SizeTank<float>(42F, 59.4F); } }
		public static SizeTank<float> DinA3Centimeter { get { return new SizeTank<float>(29.7F, 42F); } }
		public static SizeTank<float> DinA4Centimeter { get { return new SizeTank<float>(21F, 29.7F); } }
		public static SizeTank<float> DinA5Centimeter { get { return new SizeTank<float>(14.8F, 21F); } }
		public static SizeTank<float> DinA6Centimeter { get { return new SizeTank<float>(10.5F, 14.8F); } }

		/// <summary>
		/// A size that is already portrait or square is returned unchanged; otherwise width and
		/// height are swapped.
		/// </summary>
		public static SizeTank<float> GetPortrait(SizeTank<float> size)
		{
			if (size.Width > size.Height)
			{
				return new SizeTank<float>(size.Height, size.Width);
			}

			return size;
		}

		/// <summary>
		/// For example, A4 (21 x 29.7) becomes 29.7 x 21. A square or already landscape size comes
		/// back unchanged.
		/// </summary>
		public static SizeTank<float> GetLandscape(SizeTank<float> size)
		{
			if (size.Height > size.Width)
			{
				return new SizeTank<float>(size.Height, size.Width);
			}

			return size;
		}
	}
}
