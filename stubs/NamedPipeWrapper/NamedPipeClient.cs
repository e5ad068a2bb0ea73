// Stand-in for NamedPipeWrapper's NamedPipeClient: connects to a named pipe server, reconnecting until stopped.
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;

namespace NamedPipeWrapper
{
    /// <summary>A client that reads and writes messages of one type.</summary>
    public class NamedPipeClient<TReadWrite> : NamedPipeClient<TReadWrite, TReadWrite>
        where TReadWrite : class
    {
        /// <summary>Makes a client of the named pipe on the given server, "." being this machine.</summary>
        public NamedPipeClient(string pipeName, string serverName = ".")
            : base(pipeName, serverName)
        {
        }
    }

    /// <summary>
    /// Connects to a server once started, waiting for it to appear; raises its events on the pipe
    /// threads.
    /// </summary>
    public class NamedPipeClient<TRead, TWrite>
        where TRead : class
        where TWrite : class
    {
        private readonly string _pipeName;
        private readonly string _serverName;
        private volatile NamedPipeConnection<TRead, TWrite> _connection;
        private volatile bool _stopped = true;

        /// <summary>Makes a client of the named pipe on the given server.</summary>
        public NamedPipeClient(string pipeName, string serverName)
        {
            _pipeName = pipeName ?? throw new ArgumentNullException(nameof(pipeName));
            _serverName = serverName ?? ".";
            AutoReconnect = true;
        }

        /// <summary>Whether the client connects again after the server drops it.</summary>
        public bool AutoReconnect { get; set; }

        /// <summary>Raised for each message the server sends.</summary>
        public event ConnectionMessageEventHandler<TRead, TWrite> ServerMessage;

        /// <summary>Raised when the connection to the server closes.</summary>
        public event ConnectionEventHandler<TRead, TWrite> Disconnected;

        /// <summary>Raised when the connection fails.</summary>
        public event ConnectionExceptionEventHandler<TRead, TWrite> Error;

        /// <summary>Begins connecting on a background thread.</summary>
        public void Start()
        {
            if (!_stopped)
            {
                return;
            }
            _stopped = false;
            new Thread(Connect) { IsBackground = true, Name = "Pipe client " + _pipeName }.Start();
        }

        /// <summary>Sends a message to the server; dropped while not connected.</summary>
        public void PushMessage(TWrite message)
        {
            _connection?.PushMessage(message);
        }

        /// <summary>Closes the connection and stops reconnecting.</summary>
        public void Stop()
        {
            _stopped = true;
            _connection?.Close();
        }

        private void Connect()
        {
            while (!_stopped)
            {
                var stream = new NamedPipeClientStream(_serverName, _pipeName, PipeDirection.InOut, PipeOptions.Asynchronous);
                try
                {
                    stream.Connect(500);
                }
                catch (Exception exception) when (exception is TimeoutException || exception is IOException)
                {
                    stream.Dispose();
                    continue;
                }
                if (_stopped)
                {
                    stream.Dispose();
                    return;
                }
                var connection = new NamedPipeConnection<TRead, TWrite>(0, _pipeName, stream);
                connection.ReceiveMessage += (c, message) => ServerMessage?.Invoke(c, message);
                connection.Error += (c, exception) => Error?.Invoke(c, exception);
                connection.Disconnected += OnDisconnected;
                _connection = connection;
                connection.Open();
                return;
            }
        }

        private void OnDisconnected(NamedPipeConnection<TRead, TWrite> connection)
        {
            if (_connection == connection)
            {
                _connection = null;
            }
            Disconnected?.Invoke(connection);
            if (AutoReconnect && !_stopped)
            {
                new Thread(Connect) { IsBackground = true, Name = "Pipe client " + _pipeName }.Start();
            }
        }
    }
}
