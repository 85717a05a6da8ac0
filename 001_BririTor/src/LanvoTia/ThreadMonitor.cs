/*
 * A process-wide registry of listener and client threads, used to report how many are running and
 * which have ended. Threads join the live list when they are created. When one ends, it is removed
 * from the live list, and a record of its name, byte count and background text is added to the
 * dead list. Both lists change only under syncObject. RemoveServerThread builds a new live list
 * instead of editing the old one in place.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace LanvoTia
{
    class ThreadMonitor
    {
        /// <summary>
        /// Created on the first read of Instance.
        /// </summary>
        private static ThreadMonitor instance;
        private List<IServerThread> myListOfLiveThreads = new List<IServerThread>();
        /// <summary>
        /// Grows by one entry for each ended thread; nothing in this class clears it.
        /// </summary>
        private List<IServerThread> myListOfDeadThreads = new List<IServerThread>();

        private object syncObject = new object();

        private ThreadMonitor()
        {
        }

        internal static ThreadMonitor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ThreadMonitor();
                }
                return instance;
            }
        }

        /// <summary>
        /// Called by ConnectionServer and ClientSocket before their threads start, so a thread is registered before
        /// it can finish and remove itself.
        /// </summary>
        internal void AddThread(IServerThread thread)
        {
            lock (syncObject)
            {
                this.myListOfLiveThreads.Add(thread);
            }
        }

        internal void RemoveServerThread(IServerThread thread)
        {
            lock (syncObject)
            {
                // The record is taken before removal, so Name, Bytes and Background are read while
                // the ending thread is still registered.
                this.myListOfDeadThreads.Add(new MyThread(thread.Name, thread.Bytes, thread.Background));
                // Keeps every entry except this exact object, compared by reference. Removing an
                // unregistered thread still adds its dead record.
                List<IServerThread> list = new List<IServerThread>();
                foreach (IServerThread st in this.myListOfLiveThreads)
                {
                    if (!object.ReferenceEquals(st, thread))
                    {
                        list.Add(st);
                    }
                }
                this.myListOfLiveThreads = list;
            }
        }

        internal string Status
        {
            get
            {
                int count;
                lock (syncObject)
                {
                    count = myListOfLiveThreads.Count;
                }
                // For example, 3 live and 2 ended threads give "Threads:3 Dead:2".
                return string.Format("Threads:{0} Dead:{1}", count, myListOfDeadThreads.Count);
            }
        }

        internal void Kill()
        {
            lock (syncObject)
            {
                List<IServerThread> threadCollection = new List<IServerThread>();
                foreach (IServerThread thread in this.myListOfLiveThreads)
                {
                    threadCollection.Add(thread);
                }
                foreach (IServerThread thread in threadCollection)
                {
                }
            }
        }

        /// <summary>
        /// Builds a text report with finished threads first, then live ones. Both parts are read
        /// under one lock, so a thread that ends meanwhile is listed once.
        /// </summary>
        internal string Dump
        {
            get
            {
                StringBuilder fileContents = new StringBuilder();
                fileContents.AppendLine("------ThreadMonitor Start Dump");

                fileContents.AppendLine("   ---- Historical Threads(those killed some time ago --- Start");

                lock (syncObject)
                {
                    // Dead entries are the records made in RemoveServerThread, so their values are
                    // as they were when the thread ended.
                    foreach (IServerThread thread in this.myListOfDeadThreads)
                    {
                        fileContents.AppendFormat("Name: {0} \t Alive: {1} \t BackGround={2}", thread.Name, thread.AliveText, thread.Background);
                        fileContents.AppendFormat(" \tBytes: {0}", thread.Bytes);
                        fileContents.AppendLine();
                    }
                    fileContents.AppendLine("   ---- Historical Threads(those killed some time ago --- End");

                    foreach (IServerThread thread in this.myListOfLiveThreads)
                    {
                        fileContents.AppendFormat("Name: {0} \t Alive: {1} \t BackGround={2}", thread.Name, thread.AliveText, thread.Background);
                        fileContents.AppendFormat(" \tBytes: {0}", thread.Bytes);
                        fileContents.AppendLine();
                    }
                }

                fileContents.AppendLine("------ThreadMonitor End Dump");

                return fileContents.ToString();
            }
        }

        internal void Save()
        {
        }
    }
}
