namespace Prisarix.Graphic.Interfaces
{
    /// <summary>
    /// Unknown is the zero value, so an unset field reads as Unknown.
    /// </summary>
    public enum CompressionMethod
    {
        Unknown,
        Zip,
        Draco,
        // The zipped graphic bytes are gzip streams.
        GZip = Zip
    }
}
