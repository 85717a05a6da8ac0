using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using LanvoTia;

namespace BririTor.Monitor
{
	/// <summary>
	/// Reads one TCP client on its own background thread and forwards the decoded text to a
	/// receiver screen. It is listed in ThreadMonitor until the thread ends.
	/// </summary>
	public class ClientSocket : IClientSocket, IServerThread
	{
		// Fields
		private const int DATA_BUFFER_SIZE = 0x6400;
		/// <summary>
		/// 0x6400 is 25600 bytes, which holds at most 12800 UTF-16 characters per read.
		/// </summary>
		private byte[] _dataBuffer = new byte[DATA_BUFFER_SIZE];
		/// <summary>
		/// Keeps a byte or a surrogate that a read splits off until the next read completes it.
		/// </summary>
		private Decoder _decoder = Encoding.BigEndianUnicode.GetDecoder();
		private char[] _charBuffer = new char[DATA_BUFFER_SIZE / 2 + 2];
		private TcpClient _client;
		private string _ipAddress;
		private IProtocol _protocol;
		private int _clientNo;
		private Thread _thread;
		private long _dataReadCount;
		private bool _isFinished = false;
		private bool _clientInfoRead = false;

		internal ClientSocket(TcpClient client, IProtocol protocol, int clientNo, string ipAddress)
		{
			_clientNo = clientNo;
			_ipAddress = ipAddress;
			_client = client;
			_protocol = protocol;
			Init();
		}

		internal bool IsRunning
		{
			get { return _thread.IsAlive; }
		}

		private void Init()
		{
			_thread = new Thread(new ParameterizedThreadStart(ThreadHandler_Worker));
			// Registration happens before the thread starts, so the Unregister in the finally
			// block always has an entry to remove.
			ThreadMonitor.Instance.AddThread(this);
			_thread.IsBackground = true;
			_thread.Name = "LanvoTia.Receiver.Listener_" + _clientNo;
			_thread.Start(this);
		}

		private void ThreadHandler_Worker(object state)
		{
			NetworkStream stream = null;
			try
			{
				stream = _client.GetStream();
				while (true)
				{
					if (!stream.DataAvailable)
					{
						//A client disconnect cannot be detected via DataAvailable alone.
						//Therefore an empty write is issued before the Connected state is checked,
						//and a socket that is readable with nothing to read has been closed by the peer.
						try
						{
							stream.Write(_dataBuffer, 0, 0);
						}
						catch (ThreadAbortException) { throw; }
						catch (Exception) { }

						if (!_client.Connected || (_client.Client.Poll(0, SelectMode.SelectRead) && _client.Client.Available == 0))
						{
							_isFinished = true;
							return;
						}
						else
						{
							// While idle, the connection is polled every 30 ms.
							System.Threading.Thread.Sleep(30);
						}
					}
					else
					{
						// Reads are decoded as one big-endian UTF-16 stream, so a character split
						// between two reads is joined again.
						int bytesRead = stream.Read(_dataBuffer, 0, _dataBuffer.Length);
						if (bytesRead == 0)
							continue;

						//++ Update data read counter ++
						_dataReadCount += bytesRead;
						//-- Update data read counter --

						string str = new string(_charBuffer, 0, _decoder.GetChars(_dataBuffer, 0, bytesRead, _charBuffer, 0));
						string mode = "";
						string msg = "";

						// Only the first non-empty read is parsed for a mode between ":::"
						// markers. Every later read is shown as it is, with an empty mode.
						if (_clientInfoRead == false)	//this is the client info package
						{
							SplitClientInfo(str, out mode, out msg);
							_clientInfoRead = true;
						}
						else					//this is a normal trace-output package
						{
							mode = "";
							msg = str;
						}
						_protocol.SendTCPData(msg, mode);
					}
				}
			}
			catch (ThreadAbortException)
			{ }
			catch (Exception)
			{ }
			finally
			{
				// Runs on every exit, including Abort. It closes the connection, clears the screen
				// and removes the registry entry.
				if (stream != null)
					stream.Close();
				_client.Close();
				_protocol.ConnectionClosed();
				ThreadMonitor.Instance.RemoveServerThread(this);
			}
		}

		private void SplitClientInfo(string text, out string mode, out string msg)
		{
			// Example: "x:::Info:::hello" gives mode "Info" and msg "hello", and the text before
			// the first marker is dropped. Without two markers the whole text becomes the message.
			int pos = text.IndexOf(":::");
			int pos2 = -1;
			if (pos >= 0)
			{
				pos2 = text.IndexOf(":::", pos + 3);
			}

			if (pos >= 0 && pos2 >= 0)
			{
				mode = text.Substring(pos + 3, pos2 - pos - 3);
				msg = text.Substring(pos2 + 3);
			}
			else
			{
				mode = "";
				msg = text;
			}
		}

		/// <summary>
		/// Stops the thread. There is always a race condition,
		/// so don't be surprice if you see an exception (caught).
		/// </summary>
		public void Shutdown()
		{
			if (_thread != null)
			{
				// Abort raises ThreadAbortException in the worker, where it is caught. Join then
				// waits until the worker's finally block has run.
				_thread.Abort();
				_thread.Join();
			}
		}

		#region Properties

		/// <summary>
		/// Gets the Trace Data Thread
		/// </summary>
		public Thread Thread
		{
			get { return _thread; }
		}

		/// <summary>
		/// Gets the number of bytes read
		/// </summary>
		public long Bytes
		{
			get { return _dataReadCount; }
		}

		/// <summary>
		/// Gets the thread alive state
		/// </summary>
		public string AliveText
		{
			get { return _thread.IsAlive.ToString(); }
		}

		/// <summary>
		/// Gets the thread name
		/// </summary>
		public string Name
		{
			get { return _ipAddress + ":" + _thread.Name; }
		}

		/// <summary>
		/// Gets the thread background state
		/// </summary>
		public string Background
		{
			get
			{
				if (_thread.IsAlive == false)
					return "dead";
				else
					return _thread.IsBackground.ToString();
			}
		}

		#endregion
	}
}
