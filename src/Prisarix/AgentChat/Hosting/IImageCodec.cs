namespace Prisarix.AgentChat.Hosting;

using System.Collections.Immutable;

/// <summary>
/// Decodes pictures.
/// </summary>
internal interface IImageCodec
{
    /// <summary>
    /// Decodes an encoded picture.
    /// </summary>
    /// <param name="source">The encoded picture.</param>
    /// <returns>The decoded picture.</returns>
    IDecodedImage Decode(ImmutableArray<byte> source);
}
