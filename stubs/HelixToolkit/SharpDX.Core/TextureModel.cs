// Stand-in for HelixToolkit's TextureModel: a picture held as the stream it is read from.
using System.IO;

namespace HelixToolkit.SharpDX.Core
{
    /// <summary>A texture, kept as the encoded picture stream.</summary>
    public class TextureModel
    {
        public TextureModel(Stream stream, bool autoCloseStream = false)
        {
            CompressedStream = stream;
            AutoCloseStream = autoCloseStream;
        }

        /// <summary>The encoded picture.</summary>
        public Stream CompressedStream { get; }

        /// <summary>Whether the stream is closed once read.</summary>
        public bool AutoCloseStream { get; }
    }
}
