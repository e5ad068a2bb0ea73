using Prisarix.AgentChat.Hosting;
using System.Threading;


namespace Prisarix.AgentChat.Sessions
{
    /// <summary>
    /// The services a <see cref="ChatSession"/> shares with the application — the data folder, the clock, the log
    /// and the image codec — and the cancellation of the application's closing.
    /// </summary>
    internal sealed record ChatHost
    {
        /// <summary>
        /// The shutdown token is a value type and needs no check; the other four are required.
        /// </summary>
        public ChatHost(string dataFolder, IClock clock, IChatLog log, IImageCodec imageCodec, CancellationToken shutdown)
        {
            Guard.ThrowIf.Argument.IsNull(dataFolder, nameof(dataFolder));
            Guard.ThrowIf.Argument.IsNull(clock, nameof(clock));
            Guard.ThrowIf.Argument.IsNull(log, nameof(log));
            Guard.ThrowIf.Argument.IsNull(imageCodec, nameof(imageCodec));

            DataFolder = dataFolder;
            Clock = clock;
            Log = log;
            ImageCodec = imageCodec;
            // Shutdown is kept so background work can stop when the application closes.
            Shutdown = shutdown;
        }

        public string DataFolder { get; }

        public IClock Clock { get; }

        public IChatLog Log { get; }

        public IImageCodec ImageCodec { get; }

        public CancellationToken Shutdown { get; }
    }
}
