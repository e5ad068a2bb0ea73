// Stand-in for NamedPipeWrapper's NamedPipeConnection: one open pipe that reads and writes typed messages.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

namespace NamedPipeWrapper
{
    /// <summary>Called when a connection opens or closes.</summary>
    public delegate void ConnectionEventHandler<TRead, TWrite>(NamedPipeConnection<TRead, TWrite> connection)
        where TRead : class
        where TWrite : class;

    /// <summary>Called when a message arrives on a connection.</summary>
    public delegate void ConnectionMessageEventHandler<TRead, TWrite>(NamedPipeConnection<TRead, TWrite> connection, TRead message)
        where TRead : class
        where TWrite : class;

    /// <summary>Called when a connection fails.</summary>
    public delegate void ConnectionExceptionEventHandler<TRead, TWrite>(NamedPipeConnection<TRead, TWrite> connection, Exception exception)
        where TRead : class
        where TWrite : class;

    /// <summary>
    /// One end of a pipe. Messages are length-prefixed binary-serialized objects; a reader thread
    /// raises <see cref="ReceiveMessage"/> for each, and a writer thread sends what
    /// <see cref="PushMessage"/> queues, in order.
    /// </summary>
    public sealed class NamedPipeConnection<TRead, TWrite>
        where TRead : class
        where TWrite : class
    {
        private readonly PipeStream _stream;
        private readonly BlockingCollection<TWrite> _outgoing = new BlockingCollection<TWrite>();
        private int _closed;

        internal NamedPipeConnection(int id, string name, PipeStream stream)
        {
            Id = id;
            Name = name;
            _stream = stream;
        }

        /// <summary>The number of this connection, unique within its server.</summary>
        public int Id { get; }

        /// <summary>The name of the pipe.</summary>
        public string Name { get; }

        /// <summary>True until either end closes the pipe.</summary>
        public bool IsConnected => _closed == 0 && _stream.IsConnected;

        /// <summary>Raised once, when the pipe closes at either end.</summary>
        public event ConnectionEventHandler<TRead, TWrite> Disconnected;

        /// <summary>Raised on the reader thread for each message read.</summary>
        public event ConnectionMessageEventHandler<TRead, TWrite> ReceiveMessage;

        /// <summary>Raised when reading or writing fails for a reason other than a closed pipe.</summary>
        public event ConnectionExceptionEventHandler<TRead, TWrite> Error;

        /// <summary>Starts the reader and writer threads.</summary>
        public void Open()
        {
            new Thread(ReadLoop) { IsBackground = true, Name = "Pipe reader " + Name }.Start();
            new Thread(WriteLoop) { IsBackground = true, Name = "Pipe writer " + Name }.Start();
        }

        /// <summary>Queues a message to be written to the other end.</summary>
        public void PushMessage(TWrite message)
        {
            if (_closed != 0)
            {
                return;
            }
            try
            {
                _outgoing.Add(message);
            }
            catch (InvalidOperationException)
            {
                // closed while adding
            }
        }

        /// <summary>Closes the pipe; the other end sees it disconnect.</summary>
        public void Close()
        {
            if (Interlocked.Exchange(ref _closed, 1) != 0)
            {
                return;
            }
            _outgoing.CompleteAdding();
            try
            {
                _stream.Dispose();
            }
            catch (IOException)
            {
            }
            Disconnected?.Invoke(this);
        }

        private void ReadLoop()
        {
            try
            {
                var formatter = new BinaryFormatter();
                var header = new byte[4];
                while (_closed == 0)
                {
                    if (!ReadExactly(header))
                    {
                        break;
                    }
                    int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
                    var body = new byte[length];
                    if (!ReadExactly(body))
                    {
                        break;
                    }
                    using var memory = new MemoryStream(body);
                    var message = (TRead)formatter.Deserialize(memory);
                    ReceiveMessage?.Invoke(this, message);
                }
            }
            catch (Exception exception) when (exception is IOException || exception is ObjectDisposedException)
            {
                // the pipe was closed
            }
            catch (Exception exception)
            {
                Error?.Invoke(this, exception);
            }
            Close();
        }

        private void WriteLoop()
        {
            try
            {
                var formatter = new BinaryFormatter();
                foreach (var message in _outgoing.GetConsumingEnumerable())
                {
                    using var memory = new MemoryStream();
                    formatter.Serialize(memory, message);
                    int length = (int)memory.Length;
                    var header = new[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length };
                    _stream.Write(header, 0, 4);
                    memory.Position = 0;
                    memory.CopyTo(_stream);
                    _stream.Flush();
                }
            }
            catch (Exception exception) when (exception is IOException || exception is ObjectDisposedException || exception is InvalidOperationException)
            {
                Close();
            }
            catch (Exception exception)
            {
                Error?.Invoke(this, exception);
                Close();
            }
        }

        private bool ReadExactly(byte[] buffer)
        {
            int offset = 0;
            while (offset < buffer.Length)
            {
                int read = _stream.Read(buffer, offset, buffer.Length - offset);
                if (read == 0)
                {
                    return false;
                }
                offset += read;
            }
            return true;
        }
    }
}
