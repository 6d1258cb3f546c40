using System;
using System.Windows.Forms;

using Alrivel.Jade;
using Alrivel.Jade.Pebbles.Object;
using Alrivel.Menhir.Log;

namespace Alrivel.Grasshopper.Forms {
    /// <summary>
    /// Form to show an occured exception in a <see cref="JadeForm">JadeForm</see>.
    /// </summary>
    public partial class ExceptionForm : JadeForm {
        #region Constructors

        #region Constructor (No Arguments)
        /// <summary>
        /// Initializes <b>Form</b> object with default properties.
        /// </summary>
        //#M------------------Constructor
        public ExceptionForm() {
            InitializeComponent();
        }
        #endregion Constructor (No Argument)
        #region Constructor (Exception)
        /// <summary>
        /// Initializes <b>Form</b> object with default properties with exception.
        /// </summary>
        public ExceptionForm(Exception ex) : this(ex, true) { }
        #endregion Constructor (Exception)
        #region Constructor (Exception, Boolean)
        /// <summary>
        /// Initializes <b>Form</b> object with default properties with exception.
        /// </summary>
        public ExceptionForm(Exception ex, bool canSend) {
            // Parameterless construction keeps the designer default of a checked box. Here the box
            // always starts unchecked, so a report goes out only if the user ticks it.
            InitializeComponent();

            // The exception is assigned before IgnoreExceptionForSending is read, so the flag is
            // read for this exception.
            this.inspector.Exception = ex;
            if (this.inspector.IgnoreExceptionForSending) {
                sendCheck.Visible = sendCheck.Checked = false;
            } else {
                sendCheck.Visible = canSend;
                sendCheck.Checked = false;
            }
        }
        #endregion Constructor (Exception, Boolean)
        #endregion Constructors

        #region Events
        #region closeBtn_Click Event
        private void closeBtn_Click(object sender, EventArgs e) {
            this.Close();
        }
        #endregion closeBtn_Click Event
        #region ExceptionForm_FormClosing Event
        /// <summary>
        /// The report is sent on close, never in debug mode, and only when the box is both visible
        /// and checked. A failed send is logged and swallowed, so closing always continues.
        /// </summary>
        private void ExceptionForm_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                if (!Debugging.IsDebugMode && this.sendCheck.Visible && this.sendCheck.Checked) {
                    this.inspector.SendByHttpPost("http://reports.example/direct.operation.php?submit=exception");
                }
            } catch (Exception ex) {
                TraceLog.IgnoreException(ex);
            }
        }
        #endregion ExceptionForm_FormClosing Event
        #endregion Events

        #region Methods

        #region Show Exception
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static void Show(Exception ex) {
            // canSend defaults to true, but the box still starts unchecked.
            Show(ex, true);
        }
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static void Show(Exception ex, bool canSend) {
            // Each overload logs the exception before the form is built. Show is modeless and
            // returns at once.
            TraceLog.Exception(ex);
            new ExceptionForm(ex, canSend).Show();
        }
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static void Show(Exception ex, IWin32Window owner) {
            Show(ex, owner, true);
        }
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static void Show(Exception ex, IWin32Window owner, bool canSend) {
            TraceLog.Exception(ex);
            new ExceptionForm(ex, canSend).Show(owner);
        }
        #endregion Show Exception

        #region ShowDialog Exception
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static DialogResult ShowDialog(Exception ex) {
            return ShowDialog(ex, true);
        }
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static DialogResult ShowDialog(Exception ex, bool canSend) {
            // ShowDialog blocks until the form closes and returns its DialogResult.
            TraceLog.Exception(ex);
            return new ExceptionForm(ex, canSend).ShowDialog();
        }
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static DialogResult ShowDialog(Exception ex, IWin32Window owner) {
            return ShowDialog(ex, owner, true);
        }
        /// <summary>
        /// Shows the form with exception.
        /// </summary>
        /// <param name="ex">Exception to show.</param>
        public static DialogResult ShowDialog(Exception ex, IWin32Window owner, bool canSend) {
            TraceLog.Exception(ex);
            return new ExceptionForm(ex, canSend).ShowDialog(owner);
        }
        #endregion ShowDialog Exception

        #endregion Methods
    }
}
