namespace Prisarix.Geometry.Compression;

/// <summary>
/// Settings of one mesh encoding: how the connectivity is walked, how hard the encoder works and
/// how many bits the attributes are rounded to (0 keeps them exact).
/// </summary>
public sealed class EncodingOptions
{
    /// <summary>
    /// How the triangles are walked while encoding.
    /// </summary>
    public enum EncodingMethod
    {
        /// <summary> Triangles are written in the order given. </summary>
        Sequential,

        /// <summary> Triangles are written in the order of a walk over shared edges. </summary>
        EdgeBreaker
    }

    /// <summary>
    /// Encoder effort from 0 (smallest output) to 10 (fastest).
    /// </summary>
    public int EncodeSpeed { get; set; }

    /// <summary>
    /// Decoder effort from 0 (smallest output) to 10 (fastest).
    /// </summary>
    public int DecodeSpeed { get; set; }

    public EncodingMethod CurrentEncodingMethod { get; set; } = EncodingMethod.EdgeBreaker;

    /// <summary> Bits of the positions; 0 keeps them exact. </summary>
    public int PositionQuantization { get; set; }

    /// <summary> Bits of the normals; 0 keeps them exact. </summary>
    public int NormalQuantization { get; set; }

    /// <summary> Bits of the texture coordinates; 0 keeps them exact. </summary>
    public int TextureCoordinateQuantization { get; set; }
}
