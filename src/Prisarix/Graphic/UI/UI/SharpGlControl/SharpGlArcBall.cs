using SharpGL;

namespace Prisarix.Graphic.UI.UI.SharpGlControl;

/// <summary>
/// The rotation of the scene that the user turns, kept as a 4x4 matrix (column by column) and
/// applied on top of the model-view matrix by <see cref="SharpGlArcBallEffect"/>.
/// </summary>
public class SharpGlArcBall
{
    private float[] _transformation = { 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f, 0f, 0f, 0f, 0f, 1f };

    /// <summary>
    /// Multiplies the current OpenGL matrix by the arc ball's rotation.
    /// </summary>
    /// <param name="gl">The OpenGL object.</param>
    public void TransformMatrix(OpenGL gl)
    {
        Guard.ThrowIf.Argument.IsNull(gl, nameof(gl));
        gl.MultMatrix(_transformation);
    }
}
