using System;
using System.Drawing;
using System.Windows.Forms;
using Alrivel.Jade.Pebbles.Container;

namespace Alrivel.MailNotifyer
{
  /// <summary>
  /// Popup above the tray with a picture and a message. It fades in, and fades out again on a click
  /// or, with AutoCloseSeconds above 0, once that time has passed. Fading out only hides it, so the
  /// same popup can be shown again.
  /// </summary>
  public partial class NotifyForm : FaderForm
  {
    public NotifyForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Seconds the popup stays before it fades out by itself; 0 keeps it until it is clicked.
    /// </summary>
    public int AutoCloseSeconds { get; set; }

    public Image Image
    {
      get { return pictureBox.Image; }
      set { pictureBox.Image = value; }
    }

    public string Message
    {
      get { return messageLabel.Text; }
      set { messageLabel.Text = value; }
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      autoCloseTimer.Stop();
      if (Visible)
      {
        Rectangle area = Screen.PrimaryScreen.WorkingArea;
        Location = new Point(area.Right - Width - 8, area.Bottom - Height - 8);
        if (AutoCloseSeconds > 0)
        {
          autoCloseTimer.Interval = AutoCloseSeconds * 1000;
          autoCloseTimer.Start();
        }
      }
    }

    private void autoCloseTimer_Tick(object sender, EventArgs e)
    {
      autoCloseTimer.Stop();
      HideByFadeOut();
    }

    private void popup_Click(object sender, EventArgs e)
    {
      HideByFadeOut();
    }
  }
}
