/*
 * A WinForms user control that shows an optional caller message followed by an exception's message
 * in a read-only text box, and can post a diagnostic report about that exception over HTTP.
 * Setting Exception or Message re-renders the text through FillControls. Full exception detail
 * from ExceptionHelper.BuildMessage is added only in debug mode or after a double-click on the
 * group box. Sending is skipped when the exception matches a type in either the static list,
 * shared by all instances, or this instance's own list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

using Alrivel.Jade.Pebbles.Properties;

using Alrivel.Menhir.Base;
using Alrivel.Menhir.Log;
using Alrivel.Menhir.Net;

namespace Alrivel.Jade.Pebbles.Object {
	public class ExceptionInspector : JadeUserControl {
		private Exception _exception;
		private IContainer components;
		private JadeTextBox messageBox;
		private JadeGroupBox messageGroupBox;
		private Panel innerPanel;
		private Panel outerPanel;
		private string _message;

		public static List<Type> GlobalIgnoreExceptionTypesOnSend { get; private set; }
		public List<Type> InstanceIgnoreExceptionTypesOnSend { get; private set; }

		#region Constructor

		static ExceptionInspector() {

			GlobalIgnoreExceptionTypesOnSend = new List<Type>();
		}
		public ExceptionInspector() {

			// InitializeComponent must run first because InitializeForm reads and wires controls
			// that it creates.
			this.InitializeComponent();
			this.InitializeForm();
		}

		#endregion


		#region InitializeForm

		private void InitializeForm() {

			// Overrides the white set in InitializeComponent so the borderless text box blends
			// into the group box.
			this.messageBox.BackColor = this.messageGroupBox.BackColor;
			this.InstanceIgnoreExceptionTypesOnSend = new List<Type>();
			this.messageGroupBox.DoubleClick += new EventHandler(this.messageGroupBox_DoubleClick);

		}
		private void messageGroupBox_DoubleClick(object sender, EventArgs e) {

			this.FillControls(true);
		}

		#endregion


		#region FillControls

		private void FillControls(bool showExtendedMessage) {

			// The text is rebuilt from scratch on every call, so repeated property sets never pile
			// up. For example, Message "Save failed" with exception message "Disk full" gives
			// "Save failed", a blank line, then "Disk full".
			this.messageBox.Text = (this.Message ?? String.Empty);
			if (_exception != null) {

				if (!String.IsNullOrEmpty(this.messageBox.Text)) {

					this.messageBox.Text += Environment.NewLine;
					this.messageBox.Text += Environment.NewLine;
				}
				this.messageBox.Text += _exception.Message;
				// Property setters pass false and the double-click passes true, so extended detail
				// appears on request even outside debug mode until the next set of Message or
				// Exception.
				if (Debugging.IsDebugMode | showExtendedMessage) {
					
					this.messageBox.Text += Environment.NewLine;
					this.messageBox.Text += Environment.NewLine;
					this.messageBox.Text += ExceptionHelper.BuildMessage(_exception);
				}
			}
		}

		#endregion


		#region Sending

		public bool IgnoreExceptionForSending {
			get {
				// A null exception never matches, because IsInstanceOfType returns false for null,
				// so it is not ignored.
				return (IsIgnoreExceptionForSending(GlobalIgnoreExceptionTypesOnSend, _exception) ||
						IsIgnoreExceptionForSending(this.InstanceIgnoreExceptionTypesOnSend, _exception));
			}
		}
		private static bool IsIgnoreExceptionForSending(List<Type> exceptions, Exception ex) {

			foreach (Type type in exceptions) {
				// IsInstanceOfType also matches derived types, so listing IOException ignores
				// FileNotFoundException too.
				if (type.IsInstanceOfType(ex)) {

					return true;
				}
			}
			return false;
		}

		public bool SendByHttpPost(string sendWebAddress) {

			// Sends with no credentials and UTF-8 encoding.
			return this.SendByHttpPost(sendWebAddress, null, Encoding.UTF8);
		}
		public bool SendByHttpPost(string sendWebAddress, ICredentials sendCredentials, Encoding sendEncoding) {

			// Ignored exceptions return false without building the report or contacting the
			// address.
			if (this.IgnoreExceptionForSending) {
				return false;
			}
			else {
				string message = String.Format("{0}{1}", String.Format("Date/Time: {0:dd.MM.yyyy - HH:mm}", DateTime.Now), Environment.NewLine);
				message += String.Format("Operating System: {0}", Environment.OSVersion);
				message += Environment.NewLine;
				message += String.Format("Machine: {0}", Environment.MachineName);
				message += Environment.NewLine;
				message += String.Format("User: {0}", Environment.UserName);
				message += Environment.NewLine;
				message += String.Format("Process: {0}", (Environment.Is64BitProcess ? "64Bit" : "32Bit"));
				message += Environment.NewLine;
				// The assembly section is left out when no assembly is found, and the version line
				// is left out when its name is null.
				Assembly asm = AssemblyHelper.PeakAssembly;
				if (asm != null) {

					AssemblyName asmName = asm.GetName();
					if (asmName != null) {
						message += String.Format("Version: ASM: {0} | AT: {1} | RT: {2}", asmName.Version, asmName.ProcessorArchitecture, asm.ImageRuntimeVersion);
						message += Environment.NewLine;
					}
					message += String.Format("ASM Location: {0}", asm.Location);
					message += Environment.NewLine;
				}
				message += Environment.NewLine;
				// A blank line separates the environment header from the exception detail.
				message += ExceptionHelper.BuildMessage(_exception);
				AlrivelDataSubmitter submitter = new AlrivelDataSubmitter();
				return submitter.SendByHttpPost(sendWebAddress, message, sendCredentials, sendEncoding);
			}
		}

		/// <summary>
		/// Event data carrying a response string.
		/// </summary>
		public class SentEventArgs : EventArgs {

			public string Response { get; private set; }

			public SentEventArgs(string response) : base() { this.Response = response; }
		}

		/// <summary>
		/// Event data carrying a reason code.
		/// </summary>
		public class RejectEventArgs : EventArgs {

			public enum RejectReason {
				Undefined = 0,
				NoSubjectOrMessage,
			}
			public RejectReason Reason { get; private set; }

			public RejectEventArgs(RejectReason reason) : base() { this.Reason = reason; }
		}

		#endregion


		#region Properties

		[Browsable(false)]
		public Exception Exception {
			get { return _exception; }
			set {
				// Assigning the same exception reference again does not re-render the text.
				if (_exception != value) {

					_exception = value;
					this.FillControls(false);
				}
			}
		}
		[Browsable(false)]
		public string Message {
			get { return _message; }
			set {
				// Re-renders only when the text actually changes.
				if (_message != value) {

					_message = value;
					this.FillControls(false);
				}
			}
		}


		[Category("Data"), Localizable(true)]
		public string MessageGroupTitle {
			get { return this.messageGroupBox.Text; }
			set { this.messageGroupBox.Text = value; }
		}
		[Category("Data"), Localizable(true)]
		public Image MessageGroupImage {
			get { return this.messageGroupBox.Image; }
			set { this.messageGroupBox.Image = value; }
		}

		#endregion


		#region Disposing

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion


		#region CreateChildControls

		/// <summary>
		/// Nests the controls as outerPanel, which fills the control, then the group box, then
		/// innerPanel, then the text box. Layout stays suspended until all sizes and anchors are
		/// set.
		/// </summary>
		private void InitializeComponent() {
			this.messageBox = new JadeTextBox();
			this.messageGroupBox = new JadeGroupBox();
			this.innerPanel = new Panel();
			this.outerPanel = new Panel();
			this.messageGroupBox.SuspendLayout();
			this.innerPanel.SuspendLayout();
			this.outerPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// messageBox
			// 
			this.messageBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.messageBox.BackColor = Color.White;
			this.messageBox.BorderStyle = BorderStyle.None;
			this.messageBox.ForeColor = Color.FromArgb(40, 51, 102);
			this.messageBox.Location = new Point(3, 3);
			this.messageBox.Multiline = true;
			this.messageBox.Name = "messageBox";
			this.messageBox.ReadOnly = true;
			this.messageBox.ScrollBars = ScrollBars.Vertical;
			this.messageBox.Size = new Size(256, 122);
			this.messageBox.TabIndex = 0;
			// 
			// messageGroupBox
			// 
			this.messageGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.messageGroupBox.Controls.Add(this.innerPanel);
			this.messageGroupBox.Image = Resources.error;
			this.messageGroupBox.IsExpanded = true;
			this.messageGroupBox.Location = new Point(3, 3);
			this.messageGroupBox.Name = "messageGroupBox";
			this.messageGroupBox.Size = new Size(270, 158);
			this.messageGroupBox.TabIndex = 3;
			this.messageGroupBox.TabStop = false;
			this.messageGroupBox.Text = "Message";
			this.messageGroupBox.TextPadding = new Padding(22, 3, 3, 3);
			// 
			// innerPanel
			// 
			this.innerPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.innerPanel.Controls.Add(this.messageBox);
			this.innerPanel.Location = new Point(4, 26);
			this.innerPanel.Margin = new Padding(1);
			this.innerPanel.Name = "innerPanel";
			this.innerPanel.Size = new Size(262, 128);
			this.innerPanel.TabIndex = 1;
			// 
			// outerPanel
			// 
			this.outerPanel.Controls.Add(this.messageGroupBox);
			this.outerPanel.Dock = DockStyle.Fill;
			this.outerPanel.Location = new Point(0, 0);
			this.outerPanel.Name = "outerPanel";
			this.outerPanel.Size = new Size(276, 164);
			this.outerPanel.TabIndex = 4;
			// 
			// ExceptionInspector
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.outerPanel);
			this.Name = "ExceptionInspector";
			this.Size = new Size(276, 164);
			this.messageGroupBox.ResumeLayout(false);
			this.innerPanel.ResumeLayout(false);
			this.innerPanel.PerformLayout();
			this.outerPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
