namespace Alrivel.Jade
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Alrivel.Menhir.Binding;

    /// <summary>
    /// Waiting spinner: bullets on a circle, one of them active, the activation moving on with
    /// each timer tick and fading behind it. The bullet colours come from the WaitingCircleBullet
    /// style: Normal is the bullet, Checked the activation colour and Pushed the outline.
    /// </summary>
    public class JadeWaitingCircle : Control, IBindingPropertyChanged
    {
        private const int BulletSize = 10;
        private const int DefaultBulletCount = 8;
        private const int DefaultInterval = 100;
        private const int FadeStep = 60;

        private readonly Timer _timer = new Timer();
        private Bullet[] _bullets = new Bullet[0];
        private int _activeIndex;
        private int _bulletCount;
        private SingleColor _bulletColorStyle;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// One bullet of the circle: where it is drawn, whether it is the active one, and how much
        /// of the activation colour it still shows (0 to 255).
        /// </summary>
        public class Bullet
        {
            public Point Location { get; set; }

            public bool Active { get; set; }

            public int Alpha { get; set; }
        }

        public JadeWaitingCircle()
        {
            Renderer = new JadeWaitingCircleRenderer();
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;

            _timer.Interval = DefaultInterval;
            _timer.Tick += Timer_Tick;
            ResetBulletColorStyle();
            BulletCount = DefaultBulletCount;
        }

        [Category("Jade")]
        [Localizable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public JadeWaitingCircleRenderer Renderer { get; set; }

        [Category("Jade")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SingleColor BulletColorStyle
        {
            get { return _bulletColorStyle; }
            set
            {
                _bulletColorStyle = value;
                Invalidate();
            }
        }

        public void ResetBulletColorStyle()
        {
            BulletColorStyle = Renderer.ColorTable.WaitingCircleBullet;
        }

        public bool ShouldSerializeBulletColorStyle()
        {
            return BulletColorStyle != Renderer.ColorTable.WaitingCircleBullet;
        }

        [Category("Jade")]
        [DefaultValue(DefaultBulletCount)]
        public int BulletCount
        {
            get { return _bulletCount; }
            set
            {
                _bulletCount = Math.Max(1, value);
                ArrangeBullets();
            }
        }

        /// <summary>
        /// Milliseconds between two steps of the activation.
        /// </summary>
        [Category("Jade")]
        [DefaultValue(DefaultInterval)]
        public int Interval
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        /// <summary>
        /// True while the activation moves round the circle.
        /// </summary>
        [Category("Jade")]
        [DefaultValue(false)]
        public bool Spinning
        {
            get { return _timer.Enabled; }
            set
            {
                if (_timer.Enabled != value)
                {
                    _timer.Enabled = value;
                    OnPropertyChanged("Spinning");
                }
            }
        }

        protected bool HasRenderer
        {
            get { return Renderer != null && Renderer.Enabled; }
        }

        protected bool CanUseRenderer
        {
            get { return HasRenderer && Size != Size.Empty; }
        }

        /// <summary>
        /// Places the bullets evenly on the largest circle that fits, the first at the top.
        /// </summary>
        private void ArrangeBullets()
        {
            _bullets = new Bullet[_bulletCount];
            float radius = Math.Max(0, (Math.Min(Width, Height) - BulletSize) / 2F);
            PointF center = new PointF(Width / 2F, Height / 2F);
            for (int i = 0; i < _bulletCount; i++)
            {
                double angle = 2 * Math.PI * i / _bulletCount - Math.PI / 2;
                _bullets[i] = new Bullet
                {
                    Location = new Point(
                        (int)(center.X + radius * Math.Cos(angle) - BulletSize / 2F),
                        (int)(center.Y + radius * Math.Sin(angle) - BulletSize / 2F)),
                };
            }
            _activeIndex = _activeIndex % _bulletCount;
            _bullets[_activeIndex].Active = true;
            Invalidate();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            Bullet last = _bullets[_activeIndex];
            last.Active = false;
            last.Alpha = 255;
            _activeIndex = (_activeIndex + 1) % _bullets.Length;
            foreach (Bullet bullet in _bullets)
            {
                if (!bullet.Active)
                {
                    bullet.Alpha = Math.Max(0, bullet.Alpha - FadeStep);
                }
            }
            _bullets[_activeIndex].Active = true;
            Invalidate();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ArrangeBullets();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            OnPropertyChanged("Enabled");
            if (HasRenderer)
            {
                if (Enabled)
                {
                    Renderer.RemoveRenderState(JadeRenderState.Disabled);
                }
                else
                {
                    Renderer.AddRenderState(JadeRenderState.Disabled);
                }
                Invalidate();
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            OnPropertyChanged("Visible");
        }

        /// <summary>
        /// Disabled, the bullets take the style's Disabled colour and show no activation.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!CanUseRenderer)
            {
                return;
            }

            bool disabled = Renderer.HasRenderState(JadeRenderState.Disabled);
            Color bulletColor = disabled ? BulletColorStyle.Disabled : BulletColorStyle.Normal;
            Color activationColor = disabled ? bulletColor : BulletColorStyle.Checked;
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            foreach (Bullet bullet in _bullets)
            {
                Renderer.DrawBullet(e.Graphics, bullet, bulletColor, activationColor, BulletColorStyle.Pushed, 1F);
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
