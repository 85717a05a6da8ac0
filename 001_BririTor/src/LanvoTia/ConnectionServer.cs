/*
 * Accepts TCP connections on one local address and port and gives each one its own protocol
 * object. The constructor binds and starts the listener, then starts a background thread that
 * checks for waiting connections every 50 ms. Each accepted client is wrapped in a ClientSocket
 * with a sequence number, kept in a list and passed to its protocol's Initialize. The thread is
 * registered with ThreadMonitor before it starts, and it removes itself in its finally block after
 * stopping the listener. Shutdown aborts the thread and then shuts every kept client.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using System.Net;
using System.Security.Permissions;
using System.Security.Policy;
using BririTor.Monitor;

namespace LanvoTia
{
    public class ConnectionServer : IServerThread
    {
        int port;

        internal delegate void DataReceivedDelegate(string data, string appName);

        private string receiverName;
        private IProtocolFactory protocolFactory;
        private string errMsg;
        private Thread myListenerThread;
        private TcpListener serverSocket;

        public string ReceiverName
        {
            get { return this.receiverName; }
        }

        /// <summary>
        /// Static and shared by every server, so listener threads are named Server_1, Server_2 and
        /// so on across the process.
        /// </summary>
        private static int nameSequenceCounter = 1;
        public int Port
        {
            get { return port; }
        }

        /// <summary>
        /// Only the listener thread adds to this list, and Shutdown reads it only after Join, so
        /// the list no longer changes while clients are closed.
        /// </summary>
        private List<ClientSocket> clientSockets = new List<ClientSocket>();
        /// <summary>
        /// Incremented before use, so the first client of each server gets number 1.
        /// </summary>
        private int socketSequenceCounter;

        /// <summary>
        /// The listener is bound before the thread is created, so an address or bind failure throws
        /// from the constructor and no thread is started.
        /// </summary>
        internal ConnectionServer(string name, int port, IProtocolFactory protocolfactory)
        {
            this.port = port;
            this.receiverName = name;
            this.protocolFactory = protocolfactory;
            this.CreateServerSocket();
            this.CreateAndStartMyListenerThread();
        }

        /// <summary>
        /// False once Run has returned, whether it ended by abort or by an exception.
        /// </summary>
        internal bool Alive
        {
            get { return myListenerThread.IsAlive; }
        }

        private void CreateServerSocket()
        {
            IPAddress localAddress = GetIpAddress(this);
            this.serverSocket = new TcpListener(localAddress, this.port);
            this.serverSocket.Start();
        }

        internal static IPAddress[] HostToIP(string hostOrIPAddress)
        {
            IPHostEntry hostEntry;
            try
            {
                IPAddress.Parse(hostOrIPAddress);
                return null;
            }
            catch (Exception)
            {
                System.Net.Dns.GetHostName();
                hostEntry = Dns.Resolve(hostOrIPAddress);
                return hostEntry.AddressList;
            }
        }

        /// <summary>
        /// The name may be an IP literal, which is used as is. Otherwise it is resolved as a host
        /// name and must give exactly one address: a host with two addresses throws "more than one
        /// ip found", and one with none throws "no ip found".
        /// </summary>
        private static IPAddress GetIpAddress(ConnectionServer receiver)
        {
            IPAddress localAddress = null;

            try
            {
                localAddress = IPAddress.Parse(receiver.receiverName);
            }
            catch (Exception)
            {
                //host name given, obtain the ip of it
                IPHostEntry hostEntry = Dns.Resolve(receiver.receiverName);
                if (hostEntry.AddressList.Length == 0)
                {
                    throw new Exception("no ip found for '" + receiver.receiverName + "'");
                }
                if (hostEntry.AddressList.Length > 1)
                {
                    throw new Exception("more than one ip found for '" + receiver.receiverName + "'");
                }
                localAddress = hostEntry.AddressList[0];
            }
            return localAddress;
        }

        private void CreateAndStartMyListenerThread()
        {
            this.myListenerThread = new Thread(new ParameterizedThreadStart(ConnectionServer.Run));
            // Registered before Start, so the thread cannot finish and remove itself before it is
            // listed.
            ThreadMonitor.Instance.AddThread(this);
            // A background thread does not keep the process running when the foreground threads
            // end.
            this.myListenerThread.IsBackground = true;
            this.myListenerThread.Name = "LanvoTia.Receiver.Server_" + nameSequenceCounter.ToString();
            nameSequenceCounter++;
            this.myListenerThread.Start(this);
        }

        /// <summary>
        /// Static with an object parameter because ParameterizedThreadStart passes the server in as
        /// object.
        /// </summary>
        private static void Run(object receiverObject)
        {
            ConnectionServer receiver = (ConnectionServer)receiverObject;
            try
            {
                while (true)
                {
                    // AcceptTcpClient is called only when a connection is already waiting, so it
                    // returns at once; otherwise the thread sleeps and checks again.
                    if (receiver.serverSocket.Pending())
                    {
                        TcpClient clientSocket = receiver.serverSocket.AcceptTcpClient();
                        IProtocol protocolHandler = receiver.protocolFactory.CreateProtocol();
                        receiver.socketSequenceCounter++;
                        ClientSocket cs = new ClientSocket(clientSocket, protocolHandler, receiver.socketSequenceCounter, receiver.myListenerThread.Name);
                        receiver.clientSockets.Add(cs);
                        // Initialize runs after the client is in the list, so Shutdown can reach a
                        // client whose protocol is still starting.
                        protocolHandler.Initialize(cs);
                    }
                    else
                    {
                        System.Threading.Thread.Sleep(50);
                    }
                }
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                // Any other exception ends the loop and leaves only its message for ErrorMessage.
                // An abort leaves errMsg unchanged.
                receiver.errMsg = ex.Message;
            }
            finally
            {
                // Runs on abort and on error alike: the port is released and the thread moves to
                // ThreadMonitor's dead list.
                if (receiver.serverSocket != null)
                {
                    receiver.serverSocket.Stop();
                }

                ThreadMonitor.Instance.RemoveServerThread(receiver);
            }
        }

        /// <summary>
        /// Aborts the listener thread and waits for its finally block to complete first, so no
        /// client is added while the clients are closed.
        /// </summary>
        public void Shutdown()
        {
            this.myListenerThread.Abort();
            this.myListenerThread.Join();
            foreach (ClientSocket cs in this.clientSockets)
            {
                cs.Shutdown();
            }
        }

        public string ErrorMessage
        {
            get { return this.errMsg; }
        }

        public Thread Thread
        {
            get { return this.myListenerThread; }
        }

        /// <summary>
        /// Always 0 for the listener; byte counts come from other IServerThread implementations.
        /// </summary>
        public long Bytes
        {
            get { return 0; }
        }

        public string AliveText
        {
            get { return this.myListenerThread.IsAlive.ToString(); }
        }

        public string Name
        {
            get { return this.myListenerThread.Name; }
        }

        public string Background
        {
            get
            {
                // Gives "dead" after the thread ends; otherwise "True" or "False".
                if (!this.myListenerThread.IsAlive)
                {
                    return "dead";
                }
                return this.myListenerThread.IsBackground.ToString();
            }
        }
    }
}
