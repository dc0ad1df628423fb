using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Windows;

namespace AltaVel
{
    /// <summary>
    /// Keeps the application to one process per user. The first process owns a named mutex and
    /// listens on a named pipe; a later process sends its command line through the pipe, one
    /// argument a line, and the first hands it to SignalExternalCommandLineArgs on its UI thread.
    /// </summary>
    public static class SingleInstance<TApplication> where TApplication : Application, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;
        private static NamedPipeServerStream pipeServer;

        /// <summary>
        /// True in the first process. In a later one the arguments are sent to the first and the
        /// result is false, so the caller ends.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            string applicationIdentifier = uniqueName + Environment.UserName;
            bool firstInstance;
            singleInstanceMutex = new Mutex(true, applicationIdentifier, out firstInstance);
            if (firstInstance)
            {
                Thread listener = new Thread(() => Listen(applicationIdentifier));
                listener.IsBackground = true;
                listener.Start();
            }
            else
            {
                SignalFirstInstance(applicationIdentifier, Environment.GetCommandLineArgs());
            }
            return firstInstance;
        }

        /// <summary>
        /// Releases the mutex taken by the first process and stops listening.
        /// </summary>
        public static void Cleanup()
        {
            if (pipeServer != null)
            {
                pipeServer.Dispose();
                pipeServer = null;
            }
            if (singleInstanceMutex != null)
            {
                singleInstanceMutex.ReleaseMutex();
                singleInstanceMutex.Close();
                singleInstanceMutex = null;
            }
        }

        private static void SignalFirstInstance(string pipeName, IList<string> args)
        {
            using (NamedPipeClientStream client = new NamedPipeClientStream(".", pipeName, PipeDirection.Out))
            {
                client.Connect(5000);
                using (StreamWriter writer = new StreamWriter(client))
                {
                    foreach (string arg in args)
                        writer.WriteLine(arg);
                }
            }
        }

        /// <summary>
        /// Serves one later process at a time until Cleanup disposes the pipe.
        /// </summary>
        private static void Listen(string pipeName)
        {
            try
            {
                while (true)
                {
                    pipeServer = new NamedPipeServerStream(pipeName, PipeDirection.In);
                    pipeServer.WaitForConnection();
                    List<string> args = new List<string>();
                    using (StreamReader reader = new StreamReader(pipeServer))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                            args.Add(line);
                    }
                    Application application = Application.Current;
                    if (application != null)
                        application.Dispatcher.BeginInvoke(new Action(() => ((TApplication)application).SignalExternalCommandLineArgs(args)));
                }
            }
            catch (ObjectDisposedException)
            {
            }
            catch (IOException)
            {
            }
        }
    }
}
