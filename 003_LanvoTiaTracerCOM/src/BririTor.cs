/*
 * Exposes a trace listener to COM clients. Init stores a server and port, builds a "server:port"
 * string for the listener and marks the object ready. Only after that are Write, WriteLine, Indent
 * and Unindent forwarded; before it they do nothing. ApplicationName and IndentSize go to the
 * listener whether or not Init has succeeded.
 */
using System;
using System.Runtime.InteropServices;

namespace LanvoTia.Tracer.COM
{
    [ProgId("LanvoTia.BririTor")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E1EFE93A-89ED-48ca-99FD-2A73A8EEE00B")]
    public class BririTor : IBririTor
    {
        private LanvoTia.Tracer.Listener _listener = new LanvoTia.Tracer.Listener();
        private string _serverName = "";
        private int _port;
        private bool _isInitialized = false;

        public void Init(string server, int port)
        {
            // After one successful Init, later calls return here, so the target cannot be changed.
            if (_isInitialized)
            {
                return;
            }
            _serverName = server;
            _port = port;
            DoInit();
        }

        public string ApplicationName
        {
            set
            {
                _listener.ApplicationName = value;
            }
        }

        public int IndentSize
        {
            set
            {
                _listener.IndentSize = value;
            }
        }

        void DoInit()
        {
            // An empty server leaves the object uninitialized so Init can be tried again; server
            // "host" and port 9000 give "host:9000".
            if (_serverName.Length > 0)
            {
                _listener.InitializeData = _serverName + ":" + _port.ToString();
                _listener.Init();
                _isInitialized = true;
            }
        }
        public void Write(string s1)
        {
            if (_isInitialized)
            {
                _listener.Write(s1);
            }
        }

        public void WriteLine(string s1)
        {
            if (_isInitialized)
            {
                _listener.WriteLine(s1);
            }
        }

        public void Indent()
        {
            if (_isInitialized)
            {
                _listener.Indent();
            }
        }

        public void Unindent()
        {
            if (_isInitialized)
            {
                _listener.Unindent();
            }
        }

    }
}
