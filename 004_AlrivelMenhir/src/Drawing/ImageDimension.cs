/*
 * Describes an image size together with its horizontal and vertical resolution, in pixels or
 * centimetres. It converts between the two units through dots per inch at 2.54 cm per inch.
 * Instances are read-only from outside, and rotation and conversion return new objects. InRange
 * converts itself and both bounds to pixels before comparing, so limits may be given in either
 * unit.
 */
namespace Alrivel.Menhir.Drawing
{
	using Alrivel.Menhir.Base;
	using System;
	using System.Diagnostics;

	[DebuggerDisplay("Size = {Size.Width} x {Size.Height} {Unit}, Resolution = {Resolution.Horizontal} x {Resolution.Vertical}")]
	public class ImageDimension
	{
		public enum UnitKind
		{
			Pixel,
			Centimeter
		}

		public const float InchInCentimeter = 2.54f;

		public ImageDimension(UnitKind unit, float width, float height, float horizontalResolution, float verticalResolution)
		{
			Unit = unit;
			Size = new SizeTank<float>(width, height);
			Resolution = new ImageResolution<float>(horizontalResolution, verticalResolution);
		}

		public ImageDimension(UnitKind unit, SizeTank<float> size, ImageResolution<float> resolution)
		{
			Unit = unit;
			Size = size;
			Resolution = resolution;
		}

		public UnitKind Unit { get; private set; }

		public SizeTank<float> Size { get; private set; }

		public ImageResolution<float> Resolution { get; private set; }

		/// <summary>
		/// Swaps the resolution axes along with the size axes, so each resolution stays paired with
		/// its own side.
		/// </summary>
		public ImageDimension Rotate90Degrees()
		{
			return new ImageDimension(Unit, Size.Height, Size.Width, Resolution.Vertical, Resolution.Horizontal);
		}

		/// <summary>
		/// Converting to the current unit returns a copy. Otherwise only the size changes and the
		/// resolution is carried over. Example: 21 cm at 300 dpi gives 21 / 2.54 * 300, about
		/// 2480.3 pixels.
		/// </summary>
		public ImageDimension ConvertTo(UnitKind convertTo)
		{
			if (convertTo == Unit)
			{
				return new ImageDimension(Unit, Size, Resolution);
			}

			switch (convertTo)
			{
				case UnitKind.Pixel:
					return new ImageDimension(
						unit: convertTo,
						// NOTE: Convert width and height as well using resolution!
						width: CentimeterToPixel(Size.Width, Resolution.Horizontal),
						height: CentimeterToPixel(Size.Height, Resolution.Vertical),
						horizontalResolution: Resolution.Horizontal,
						verticalResolution: Resolution.Vertical);

				case UnitKind.Centimeter:
					return new ImageDimension(
						unit: convertTo,
						// NOTE: Convert width and height as well using resolution!
						width: PixelToCentimeter(Size.Width, Resolution.Horizontal),
						height: PixelToCentimeter(Size.Height, Resolution.Vertical),
						horizontalResolution: Resolution.Horizontal,
						verticalResolution: Resolution.Vertical);
			}

			// Reached only for a UnitKind value outside the two named members.
			return null;
		}

		/// <summary>
		/// A null bound is skipped, so two nulls yield true. Width, height and both resolutions
		/// must each meet every given bound inclusively.
		/// </summary>
		public bool InRange(ImageDimension minDim, ImageDimension maxDim)
		{
			var result = true;
			var dim = ConvertTo(UnitKind.Pixel);

			if (minDim != null)
			{
				var min = minDim.ConvertTo(UnitKind.Pixel);
				result &= (dim.Resolution.Horizontal >= min.Resolution.Horizontal && dim.Resolution.Vertical >= min.Resolution.Vertical && dim.Size.Width >= min.Size.Width && dim.Size.Height >= min.Size.Height);
			}
			if (maxDim != null)
			{
				var max = maxDim.ConvertTo(UnitKind.Pixel);
				result &= (dim.Resolution.Horizontal <= max.Resolution.Horizontal && dim.Resolution.Vertical <= max.Resolution.Vertical && dim.Size.Width <= max.Size.Width && dim.Size.Height <= max.Size.Height);
			}
			return result;
		}

		/// <summary>
		/// A zero, negative or NaN resolution returns 0 instead of dividing. Example: 300 px at 150
		/// dpi is 300 * 2.54 / 150 = 5.08 cm.
		/// </summary>
		public static float PixelToCentimeter(float value, float resolution)
		{
			if (!(resolution > 0))
			{
				return 0;
			}
			return value * InchInCentimeter / resolution;
		}

		/// <summary>
		/// Uses the same resolution guard as PixelToCentimeter.
		/// </summary>
		public static float CentimeterToPixel(float value, float resolution)
		{
			if (!(resolution > 0))
			{
				return 0;
			}
			return value / InchInCentimeter * resolution;
		}
	}
}
