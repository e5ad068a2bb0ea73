using System.Collections.Immutable;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using HelixToolkit.SharpDX.Core;
using Prisarix.Graphic.UI.Properties;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// The view-cube texture, with its faces laid so each is right while the viewer looks at it.
/// </summary>
public static class SceneCube
{
    /// <summary>For each face slot, the face of the source strip drawn there.</summary>
    private static readonly ImmutableArray<int> TurnedFaces = ImmutableArray.Create(1, 0, 3, 2, 4, 5);

    /// <summary>Makes a fresh texture model.</summary>
    public static TextureModel Texture()
    {
        // The strip is re-encoded as PNG because the texture model here is built from a stream;
        // the stream is left open for it to read.
        using var source = Turned(Resources.CubeTexture);
        var bitmap = new MemoryStream();
        source.Save(bitmap, ImageFormat.Png);
        // Rewound so the texture model reads the picture from its start.
        bitmap.Position = 0;
        return new TextureModel(bitmap, false);
    }

    /// <summary>Reorders the faces in a horizontal strip of equal faces.</summary>
    public static Bitmap Turned(Bitmap faces)
    {
        Guard.ThrowIf.Argument.IsNull(faces);

        // Integer division: a 601-pixel strip gives 100-pixel faces, and the last column is left
        // transparent.
        var face = faces.Width / TurnedFaces.Length;
        var turned = new Bitmap(faces.Width, faces.Height, PixelFormat.Format32bppArgb);
        using var graphics = Graphics.FromImage(turned);
        // Nearest-neighbour sampling with a half-pixel offset keeps each face copied pixel for
        // pixel, without blending across face edges.
        graphics.InterpolationMode = InterpolationMode.NearestNeighbor;
        graphics.PixelOffsetMode = PixelOffsetMode.Half;

        for (var target = 0; target < TurnedFaces.Length; target++)
        {
            var source = TurnedFaces[target];
            graphics.DrawImage(faces,
               new Rectangle(target * face, 0, face, faces.Height),
               new Rectangle(source * face, 0, face, faces.Height),
               GraphicsUnit.Pixel);
        }

        return turned;
    }
}
