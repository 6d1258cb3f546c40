/*
 * Holds the per-axis scale factor of a source size over a sink size and applies it to other sizes.
 * Multiply maps a sink-space size into source space, and Divide maps a source-space size into sink
 * space.
 */
namespace Alrivel.Menhir.Drawing
{
	using Alrivel.Menhir.Base;
	using System.Diagnostics;

	[DebuggerDisplay("Ratio = {Ratio.Width} x {Ratio.Height}, Source = {Source.Width} x {Source.Height}, Sink = {Sink.Width} x {Sink.Height}")]
	public class ImageRatio
	{
		public ImageRatio(SizeTank<float> source, SizeTank<float> sink)
		{
			Source = source;
			Sink = sink;

			Ratio = CalculateRatio();
		}

		public SizeTank<float> Source { get; private set; }
		public SizeTank<float> Sink { get; private set; }
		public SizeTank<float> Ratio { get; private set; }

		/// <summary>
		/// The ratio is computed once in the constructor. A zero sink side gives infinity or NaN
		/// under float division rather than an exception. Example: source 200 x 100 and sink 50 x
		/// 50 give 4 x 2.
		/// </summary>
		private SizeTank<float> CalculateRatio()
		{
			return new SizeTank<float>(
				Source.Width / Sink.Width,
				Source.Height / Sink.Height);
		}

		public SizeTank<float> Divide(SizeTank<float> size)
		{
			return new SizeTank<float>(
				(size.Width / Ratio.Width),
				(size.Height / Ratio.Height));
		}

		public SizeTank<float> Multiply(SizeTank<float> size)
		{
			return new SizeTank<float>(
				(size.Width * Ratio.Width),
				(size.Height * Ratio.Height));
		}
	}
}
