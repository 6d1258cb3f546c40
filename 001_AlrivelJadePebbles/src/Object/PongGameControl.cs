using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace Alrivel.Jade.Pebbles.Object
{
    /// <summary>
    /// Pong: the player's paddle on the left follows the mouse, the AI's paddle on the right
    /// follows the ball. A timer moves the ball; each return by the player counts as a hit and
    /// speeds the ball up. The game ends when either side misses the ball.
    /// </summary>
    public class PongGameControl : Control
    {
        private const int PaddleWidth = 8;
        private const int PaddleHeight = 50;
        private const int PaddleMargin = 10;
        private const int BallSize = 10;
        private const float SpeedUp = 1.05F;

        private readonly Timer _timer = new Timer();
        private readonly Random _random = new Random();
        private RectangleF _ball;
        private PointF _velocity;
        private float _playerY;
        private float _aiY;

        public event EventHandler<EventArgs> GameStarted;
        public event EventHandler<EventArgs> GameFinished;

        public PongGameControl()
        {
            this.DoubleBuffered = true;
            this.BackColor = Color.Black;
            this.ForeColor = Color.Lime;
            this.AILevel = 20;
            this.BallStartSpeed = 3.5F;
            _timer.Interval = 15;
            _timer.Tick += this.Timer_Tick;
            this.ResetField();
        }

        /// <summary>
        /// Skill of the AI: its paddle moves at most AILevel / 5 pixels a tick (20 gives 4).
        /// </summary>
        [Category("Behavior"), DefaultValue(20)]
        public int AILevel { get; set; }

        /// <summary>
        /// Pixels the ball moves a tick at the start of a game.
        /// </summary>
        [Category("Behavior"), DefaultValue(3.5F)]
        public float BallStartSpeed { get; set; }

        /// <summary>
        /// Balls the player has returned in the current or last game.
        /// </summary>
        [Category("Behavior")]
        public int Hits { get; set; }

        public void StartNewGame()
        {
            this.Hits = 0;
            this.ResetField();
            // Serves toward the player at an angle of up to 45 degrees either way.
            double angle = (_random.NextDouble() - 0.5) * Math.PI / 2;
            _velocity = new PointF((float)(-Math.Cos(angle) * this.BallStartSpeed), (float)(Math.Sin(angle) * this.BallStartSpeed));
            _timer.Start();
            this.Invalidate();
            this.GameStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Stops a running game and raises GameFinished; does nothing when no game runs.
        /// </summary>
        public void StopGame()
        {
            if (!_timer.Enabled)
                return;

            _timer.Stop();
            this.Invalidate();
            this.GameFinished?.Invoke(this, EventArgs.Empty);
        }

        private void ResetField()
        {
            _ball = new RectangleF((this.Width - BallSize) / 2F, (this.Height - BallSize) / 2F, BallSize, BallSize);
            _playerY = _aiY = (this.Height - PaddleHeight) / 2F;
        }

        private RectangleF PlayerPaddle
        {
            get { return new RectangleF(PaddleMargin, _playerY, PaddleWidth, PaddleHeight); }
        }

        private RectangleF AiPaddle
        {
            get { return new RectangleF(this.Width - PaddleMargin - PaddleWidth, _aiY, PaddleWidth, PaddleHeight); }
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            _ball.Offset(_velocity);

            // Top and bottom walls reflect the ball.
            if (_ball.Top < 0)
                _velocity.Y = Math.Abs(_velocity.Y);
            else if (_ball.Bottom > this.Height)
                _velocity.Y = -Math.Abs(_velocity.Y);

            float aiStep = this.AILevel / 5F;
            float aiTarget = _ball.Top + BallSize / 2F - PaddleHeight / 2F;
            _aiY = this.ClampPaddle(_aiY + Math.Max(-aiStep, Math.Min(aiStep, aiTarget - _aiY)));

            if (_velocity.X < 0 && _ball.IntersectsWith(this.PlayerPaddle))
            {
                this.Bounce(this.PlayerPaddle, PaddleMargin + PaddleWidth);
                this.Hits++;
            }
            else if (_velocity.X > 0 && _ball.IntersectsWith(this.AiPaddle))
            {
                this.Bounce(this.AiPaddle, this.AiPaddle.Left - BallSize);
            }

            this.Invalidate();

            if (_ball.Right < 0 || _ball.Left > this.Width)
                this.StopGame();
        }

        /// <summary>
        /// Sends the ball back, faster, and steeper the farther from the paddle's middle it hits.
        /// </summary>
        private void Bounce(RectangleF paddle, float ballX)
        {
            float speed = (float)Math.Sqrt(_velocity.X * _velocity.X + _velocity.Y * _velocity.Y) * SpeedUp;
            float offset = (_ball.Top + BallSize / 2F - (paddle.Top + PaddleHeight / 2F)) / (PaddleHeight / 2F + BallSize / 2F);
            double angle = offset * Math.PI / 4;
            _velocity = new PointF((float)(Math.Sign(-_velocity.X) * Math.Cos(angle) * speed), (float)(Math.Sin(angle) * speed));
            _ball.X = ballX;
        }

        private float ClampPaddle(float y)
        {
            return Math.Max(0, Math.Min(this.Height - PaddleHeight, y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            _playerY = this.ClampPaddle(e.Y - PaddleHeight / 2F);
            this.Invalidate();
            base.OnMouseMove(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (!_timer.Enabled)
                this.ResetField();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var brush = new SolidBrush(this.ForeColor))
            {
                e.Graphics.FillRectangle(brush, this.PlayerPaddle);
                e.Graphics.FillRectangle(brush, this.AiPaddle);
                e.Graphics.FillEllipse(brush, _ball);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
