/*
 * Parses a hex color string, with or without leading '#', into a ColorTank whose first argument is
 * fixed at 255.
 */
namespace Alrivel.Menhir.Drawing
{
	using Alrivel.Menhir.Base;
	using System.Globalization;

	public static class ColorHandler
	{
		public static ColorTank StringToColor(string colorString)
		{
			colorString = colorString.TrimStart('#');

			ColorTank color;
			var tmp = int.Parse(colorString, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
			// The three-digit form scales each hex digit by 17, so "f80" gives 255, 136, 0. Any
			// other length is read as six digits from the low 24 bits.
			if (colorString.Length == 3)
			{
				color = new ColorTank(255, (byte)(((tmp & 0xf00) >> 8) * 17), (byte)(((tmp & 0x0f0) >> 4) * 17), (byte)((tmp & 0x00f) * 17));
			}
			else
			{
				color = new ColorTank(255, (byte)((tmp & 0xff0000) >> 16), (byte)((tmp & 0x00ff00) >> 8), (byte)((tmp & 0x0000ff)));
			}
			return color;
		}
	}
}
