/*
 * Fades a form in or out by moving Opacity one tenth per timer tick. ShowByFadeIn sets the form
 * fully transparent and shows it before fading in. HideByFadeOut and CloseByFadeOut fade from the
 * current opacity, then hide or close the form. The public methods and the tick handler share the
 * mode and the final action, so a later call redirects a fade that is already running.
 */
using System;
using System.Windows.Forms;
using Alrivel.Menhir.Log;

namespace Alrivel.Jade.Pebbles.Container {
	public class FaderForm : JadeForm {
        Timer _fadingTimer = new Timer();
        FadingMode _mode;
        FadeOutAction _fadeOutAction;

        private enum FadeOutAction { Hide, Close };
        private enum FadingMode { In, Out };

        public FaderForm() : base() {
            _fadingTimer.Tick += new EventHandler(fadingTimer_Tick);
        }

        /// <summary>
        /// Stopping the timer here keeps later ticks from stepping Opacity once the form is
        /// closing.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e) {
            base.OnClosing(e);
            _fadingTimer.Stop();
        }

        void fadingTimer_Tick(object sender, EventArgs e) {
            try {
                // The timer is stopped during each step and restarted only at its end. So reaching
                // a limit, or an exception, leaves it off.
                _fadingTimer.Stop();
                if (_mode == FadingMode.In) {
                    if (Opacity >= 1) {
                        _fadingTimer.Enabled = false;
                        return;
                    } else {
                        Opacity += .1;
                    }
                } else {
                    if (Opacity <= 0) {
                        _fadingTimer.Enabled = false;
                        // The final action is read only when fading out; it was chosen by
                        // whichever of HideByFadeOut or CloseByFadeOut ran last.
                        if (_fadeOutAction == FadeOutAction.Hide)
                            Hide();
                        else
                            Close();
                        return;
                    } else {
                        Opacity -= .1;
                    }
                }
                _fadingTimer.Start();
            } catch (Exception ex) {
                // An exception from a step goes to TraceLog.IgnoreException and does not leave the
                // timer event.
                TraceLog.IgnoreException(ex);
            }
        }

        public void ShowByFadeIn() {
            Opacity = 0;
            Show();
            _mode = FadingMode.In;
            _fadingTimer.Enabled = true;
        }

        public void HideByFadeOut() {
            _mode = FadingMode.Out;
            _fadeOutAction = FadeOutAction.Hide;
            _fadingTimer.Enabled = true;
        }

        public void CloseByFadeOut() {
            _mode = FadingMode.Out;
            _fadeOutAction = FadeOutAction.Close;
            _fadingTimer.Enabled = true;
        }
    }
}
