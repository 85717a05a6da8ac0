using System;
using System.Net.Sockets;
using System.IO;
using System.Net;
using System.Text;
using System.Runtime.CompilerServices;

namespace LanvoTia.Tracer
{
	// Internal class used by StringCollectorThread.
	internal class TcpSender 
	{
		string _server;
		int _port;

		TcpClient _client;
		NetworkStream _stream;
		Boolean _connectionJustOpened;
		String _applicationName = "";
		
		
		internal TcpSender (string server, int port, String applicationName)
		{
			_server  = server;
			_port    = port;
			_applicationName = applicationName;

			// Requires exactly one address; otherwise the throw disables the listener in
			// StringCollectorThread.
			IPHostEntry ipHostEntry = Dns.Resolve (_server);
			if (ipHostEntry.AddressList.Length==0)
				throw new Exception ("no ip found for '" + _server + "'");
			if (ipHostEntry.AddressList.Length>1)
				throw new Exception ("more than one ip found for '" + _server + "'");
			
			IPAddress iPAddress = ipHostEntry.AddressList[0];		
			string strIPAddress = iPAddress.ToString();
			// Stores the resolved address so reconnects do not resolve the name again.
			_server = strIPAddress;
		}

		public String ApplicationName {
			set { _applicationName = value; }
		}

		
		private void SendApplicationIdentifier()
		{
			// With an empty name no identifier is sent and _connectionJustOpened stays true, so
			// the check is repeated before each later write.
			if (_applicationName.Length > 0)
			{
				// The receiver sees ":::name:::" in UTF-16 big-endian before the first message on
				// each new connection.
				string identifier = ":::" + _applicationName + ":::";
				byte[] data = Encoding.BigEndianUnicode.GetBytes(identifier);
				_stream.Write (data,0, data.Length );				
				_connectionJustOpened = false;
			}
		}
		
		
		
		// Called from StringCollectorThread
		internal Boolean SendMessage (string message)
		{
			try {
				byte[] data = Encoding.BigEndianUnicode.GetBytes(message);

				OpenAll();
				
				// Problem: the connection could have timed out. To still be able to write, we
				// perform a second retry, but only once:
				try {
					if (_connectionJustOpened)
						SendApplicationIdentifier();
					// A dropped connection often shows up only on write as IOException; one
					// reconnect and retry follows, and a second failure drops the message.
					_stream.Write (data, 0, data.Length);
				}
				catch (IOException )
				{
					CloseAll();
					OpenAll();
					if (_connectionJustOpened)
						SendApplicationIdentifier();
					_stream.Write (data, 0, data.Length);
				}
				return true;
			}
			catch (ArgumentNullException)
			{
			    CloseAll();
			    return false;
			}
			catch (SocketException)
			{
				CloseAll();
			    return false;
			}
			catch (Exception)
			{
				CloseAll();
			    return false;
			}
		}
		
		private void OpenAll()
		{
			if (_client==null)
			{
				// Connects synchronously on the sender thread, so an unreachable receiver blocks
				// that thread until the connect fails.
				_client = new TcpClient (_server, _port);
				_connectionJustOpened = true;
			}
			
			if (_stream==null) 
			{
				_stream = _client.GetStream();
			}
		}
		
		
		private void CloseAll()
		{
			if (_stream!=null) 
				_stream.Close();
			if (_client!=null) 
				_client.Close();
			// Nulling both fields makes the next OpenAll reconnect and resend the identifier.
			_stream = null;
			_client = null;
		}

		
	}	// class.
}	// namespace.
