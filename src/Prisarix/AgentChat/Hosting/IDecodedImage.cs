namespace Prisarix.AgentChat.Hosting;

using System;
using System.Collections.Immutable;

/// <summary>
/// A decoded picture.
/// </summary>
internal interface IDecodedImage : IDisposable
{
    /// <summary>
    /// The width of the picture in pixels.
    /// </summary>
    int Width { get; }

    /// <summary>
    /// The height of the picture in pixels.
    /// </summary>
    int Height { get; }

    /// <summary>
    /// Encodes the picture scaled to the area with at most the given size.
    /// </summary>
    /// <param name="width">The width of the area in pixels.</param>
    /// <param name="height">The height of the area in pixels.</param>
    /// <returns>The bytes of the encoded picture.</returns>
    ImmutableArray<byte> EncodePng(int width, int height);
}
