/*
 * A Windows Forms control that shows a file through a preview handler obtained from a
 * PreviewHandlerButler it owns. Open asks the butler to open the file, then gives the handler this
 * control's window handle and client rectangle and starts the preview. Later resizes pass the new
 * client rectangle to the same handler. When opening fails or no handler comes back, the control
 * repaints and draws the butler's error message centred in its client area.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Alrivel.Menhir.Log;
using static Alrivel.Menhir.Native.Win32Struct;

namespace Alrivel.Jade.Pebbles.Object
{
    public class PreviewHandlerHost : Control
    {
        private readonly PreviewHandlerButler _previewButler = new PreviewHandlerButler();

        public PreviewHandlerHost()
        {
            BackColor = Color.White;
            Size = new Size(320, 240);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.UserPaint, true);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // The butler is disposed on every Dispose call, whether or not disposing is true.
            _previewButler.Dispose();
        }

        public static bool HandlerIsSupported(string filename) => PreviewHandlerButler.HandlerIsSupported(filename);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            try
            {
                // An empty or null message draws nothing, leaving just the white background.
                if (!string.IsNullOrEmpty(_previewButler.ErrorMessage))
                    TextRenderer.DrawText(e.Graphics, _previewButler.ErrorMessage, Font, ClientRectangle, ForeColor,
                        TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            try
            {
                // With a null handler there is nothing to resize, so only the base resize runs.
                var handler = _previewButler.GetHandler();
                if (handler != null)
                {
                    // ClientRectangle always starts at 0,0, so a 320×240 control gives Left 0, Top
                    // 0, Right 320, Bottom 240.
                    var rectangle = new RECT
                    {
                        Left = ClientRectangle.Left,
                        Top = ClientRectangle.Top,
                        Right = ClientRectangle.Right,
                        Bottom = ClientRectangle.Bottom
                    };
                    handler.SetRect(ref rectangle);
                }
            }
            catch (Exception ex)
            {
                TraceLog.IgnoreException(ex);
            }
        }

        public bool Open(string filename)
        {
            // Returns true once the handler is attached. If the butler reports success but yields
            // no handler, the control still invalidates and returns true.
            var success = _previewButler.Open(filename);
            if (success)
            {
                var handler = _previewButler.GetHandler();
                if (handler != null)
                {
                    var rectangle = new RECT
                    {
                        Left = ClientRectangle.Left,
                        Top = ClientRectangle.Top,
                        Right = ClientRectangle.Right,
                        Bottom = ClientRectangle.Bottom
                    };

                    // Reading Handle creates the native window if needed; the handler gets its
                    // parent and bounds before DoPreview runs.
                    handler.SetWindow(Handle, ref rectangle);

                    handler.DoPreview();

                    return true;
                }
            }
            // Repainting lets OnPaint show any error message the butler set.
            Invalidate();
            return success;
        }
    }
}
