using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Alrivel.Menhir.Log {
	/// <summary>
	/// <para>Serves the Trace output to the TCP clients connected to a debug port.</para>
	/// <para>Start adds one listener to Trace.Listeners and accepts clients on the port; each
	/// trace line goes to every connected client as UTF-8 text, a line written with a category
	/// as "Category: message". A client that cannot take the text any more is dropped.</para>
	/// </summary>
	public class SocketTraceListener : TraceListener {
		private const int SendTimeout = 5000;
		private static readonly object _sync = new object();
		private static SocketTraceListener _instance;

		private readonly Socket _listener;
		private readonly List<Socket> _clients = new List<Socket>();

		private SocketTraceListener(int port) : base("SocketTraceListener") {
			_listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			_listener.Bind(new IPEndPoint(IPAddress.Any, port));
			_listener.Listen(10);
			new Thread(AcceptClients) { IsBackground = true, Name = "SocketTraceListener accept" }.Start();
		}

		/// <summary>
		/// <para>True while the listener serves a port.</para>
		/// </summary>
		public static bool Running {
			get {
				lock (_sync) {
					return _instance != null;
				}
			}
		}

		/// <summary>
		/// <para>Starts serving the trace output on the port; does nothing while running.</para>
		/// </summary>
		public static void Start(int port) {
			lock (_sync) {
				if (_instance != null) {
					return;
				}
				_instance = new SocketTraceListener(port);
				Trace.Listeners.Add(_instance);
			}
		}

		/// <summary>
		/// <para>Stops serving: leaves Trace.Listeners and closes the port and all clients.</para>
		/// </summary>
		public static void Stop() {
			SocketTraceListener instance;
			lock (_sync) {
				instance = _instance;
				_instance = null;
			}
			if (instance != null) {
				Trace.Listeners.Remove(instance);
				instance.Close();
			}
		}

		public override void Write(string message) {
			byte[] data = Encoding.UTF8.GetBytes(message ?? string.Empty);
			lock (_clients) {
				foreach (Socket client in _clients.ToArray()) {
					try {
						client.Send(data);
					}
					catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) {
						_clients.Remove(client);
						client.Close();
					}
				}
			}
		}

		public override void WriteLine(string message) {
			Write(message + Environment.NewLine);
		}

		public override void Close() {
			_listener.Close();
			lock (_clients) {
				foreach (Socket client in _clients) {
					client.Close();
				}
				_clients.Clear();
			}
			base.Close();
		}

		private void AcceptClients() {
			while (true) {
				Socket client;
				try {
					client = _listener.Accept();
				}
				catch (Exception ex) when (ex is SocketException || ex is ObjectDisposedException) {
					return;
				}
				client.SendTimeout = SendTimeout;
				lock (_clients) {
					_clients.Add(client);
				}
			}
		}
	}
}
