using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Object;
using Xunit;

namespace Alrivel.Jade.Pebbles.Tests
{
    public class PongTests
    {
        /// <summary>
        /// The mean row of the ball's pixels between the two paddles, or null while the ball is
        /// over a paddle or out of the field.
        /// </summary>
        private static int? FindBallY(Control game)
        {
            using (var bitmap = new Bitmap(game.Width, game.Height, PixelFormat.Format32bppArgb))
            {
                game.DrawToBitmap(bitmap, new Rectangle(Point.Empty, game.Size));
                BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadOnly, bitmap.PixelFormat);
                var pixels = new int[data.Stride / 4 * data.Height];
                Marshal.Copy(data.Scan0, pixels, 0, pixels.Length);
                bitmap.UnlockBits(data);
                int sum = 0, count = 0;
                for (int y = 0; y < game.Height; y++)
                    for (int x = 20; x < game.Width - 20; x++)
                        if (Color.FromArgb(pixels[y * data.Stride / 4 + x]).G > 128)
                        {
                            sum += y;
                            count++;
                        }
                return count == 0 ? (int?)null : sum / count;
            }
        }

        private static void MoveMouse(Control game, int y)
        {
            typeof(Control).GetMethod("OnMouseMove", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(game, new object[] { new MouseEventArgs(MouseButtons.None, 0, 15, y, 0) });
        }

        [Fact]
        public void GameStartsCountsAHitAndEndsOnAMiss()
        {
            using (var form = new Form { ClientSize = new Size(320, 200) })
            {
                var game = new PongGameControl { Dock = DockStyle.Fill, BallStartSpeed = 6F };
                int started = 0, finished = 0;
                game.GameStarted += (s, e) => started++;
                game.GameFinished += (s, e) => finished++;
                form.Controls.Add(game);
                form.Show();
                Application.DoEvents();

                game.StartNewGame();
                Assert.Equal(1, started);
                int ballY = game.Height / 2;
                var watch = Stopwatch.StartNew();
                while (finished == 0 && watch.Elapsed < TimeSpan.FromSeconds(30))
                {
                    Application.DoEvents();
                    Thread.Sleep(2);
                    ballY = FindBallY(game) ?? ballY;
                    // The paddle follows the ball until the first hit, then keeps to the other half.
                    if (game.Hits == 0)
                        MoveMouse(game, ballY);
                    else
                        MoveMouse(game, ballY < game.Height / 2 ? game.Height : 0);
                }

                Assert.Equal(1, finished);
                Assert.Equal(1, game.Hits);
                Application.DoEvents();
                int? stoppedY = FindBallY(game);
                Thread.Sleep(100);
                Application.DoEvents();
                Assert.Equal(stoppedY, FindBallY(game));
            }
        }
    }
}
