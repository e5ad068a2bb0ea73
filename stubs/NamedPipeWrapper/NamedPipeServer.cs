// Stand-in for NamedPipeWrapper's NamedPipeServer: accepts any number of clients on a local named pipe.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace NamedPipeWrapper
{
    /// <summary>A server that reads and writes messages of one type.</summary>
    public class NamedPipeServer<TReadWrite> : Server<TReadWrite, TReadWrite>
        where TReadWrite : class
    {
        /// <summary>Makes a server for the named pipe; it listens once started.</summary>
        public NamedPipeServer(string pipeName)
            : base(pipeName)
        {
        }
    }

    /// <summary>
    /// Listens on a named pipe, keeps a connection per client, and raises its events on the pipe
    /// threads.
    /// </summary>
    public class Server<TRead, TWrite>
        where TRead : class
        where TWrite : class
    {
        private readonly string _pipeName;
        private readonly List<NamedPipeConnection<TRead, TWrite>> _connections = new List<NamedPipeConnection<TRead, TWrite>>();
        private CancellationTokenSource _stop;
        private int _nextId;

        /// <summary>Makes a server for the named pipe.</summary>
        public Server(string pipeName)
        {
            _pipeName = pipeName ?? throw new ArgumentNullException(nameof(pipeName));
        }

        /// <summary>Raised when a client connects.</summary>
        public event ConnectionEventHandler<TRead, TWrite> ClientConnected;

        /// <summary>Raised when a client disconnects or is disconnected.</summary>
        public event ConnectionEventHandler<TRead, TWrite> ClientDisconnected;

        /// <summary>Raised for each message a client sends.</summary>
        public event ConnectionMessageEventHandler<TRead, TWrite> ClientMessage;

        /// <summary>Raised when a connection fails.</summary>
        public event ConnectionExceptionEventHandler<TRead, TWrite> Error;

        /// <summary>Begins listening; a second call while listening does nothing.</summary>
        public void Start()
        {
            if (_stop != null)
            {
                return;
            }
            _stop = new CancellationTokenSource();
            var token = _stop.Token;
            new Thread(() => Listen(token)) { IsBackground = true, Name = "Pipe server " + _pipeName }.Start();
        }

        /// <summary>Sends a message to every connected client.</summary>
        public void PushMessage(TWrite message)
        {
            foreach (var connection in Snapshot())
            {
                connection.PushMessage(message);
            }
        }

        /// <summary>Stops listening and closes every client connection.</summary>
        public void Stop()
        {
            var stop = Interlocked.Exchange(ref _stop, null);
            stop?.Cancel();
            foreach (var connection in Snapshot())
            {
                connection.Close();
            }
        }

        private List<NamedPipeConnection<TRead, TWrite>> Snapshot()
        {
            lock (_connections)
            {
                return new List<NamedPipeConnection<TRead, TWrite>>(_connections);
            }
        }

        private void Listen(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                NamedPipeServerStream stream = null;
                try
                {
                    stream = new NamedPipeServerStream(_pipeName, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                        PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                    stream.WaitForConnectionAsync(token).Wait(token);
                }
                catch (Exception exception) when (exception is OperationCanceledException || exception is AggregateException
                    || exception is IOException || exception is ObjectDisposedException)
                {
                    stream?.Dispose();
                    if (!token.IsCancellationRequested)
                    {
                        // the pipe could not be opened or the wait failed: try again shortly
                        Thread.Sleep(100);
                    }
                    continue;
                }
                Accept(stream, token);
            }
        }

        private void Accept(NamedPipeServerStream stream, CancellationToken token)
        {
            var connection = new NamedPipeConnection<TRead, TWrite>(Interlocked.Increment(ref _nextId), _pipeName, stream);
            connection.ReceiveMessage += (c, message) => ClientMessage?.Invoke(c, message);
            connection.Error += (c, exception) => Error?.Invoke(c, exception);
            connection.Disconnected += c =>
            {
                lock (_connections)
                {
                    _connections.Remove(c);
                }
                ClientDisconnected?.Invoke(c);
            };
            lock (_connections)
            {
                _connections.Add(connection);
            }
            ClientConnected?.Invoke(connection);
            connection.Open();
            if (token.IsCancellationRequested)
            {
                connection.Close();
            }
        }
    }
}
