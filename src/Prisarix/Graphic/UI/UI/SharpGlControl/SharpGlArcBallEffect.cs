/*
 * Scene-graph effect that wraps an element's drawing in the arc-ball rotation: Push saves the
 * current matrix and applies the arc-ball transform, and Pop restores it, so the rotation reaches
 * only what is drawn between the two calls.
 */
using SharpGL.SceneGraph.Effects;
using SharpGL.SceneGraph.Core;
using System.ComponentModel;
using SharpGL;

namespace Prisarix.Graphic.UI.UI.SharpGlControl;

/// <summary>
/// SharpGlArcBall имитирует GL_MODELVIEW2 - вторую матрицу
/// </summary>
public class SharpGlArcBallEffect : Effect
{
    private SharpGlArcBall _arcBall = new();

    [Description("The SharpGlArcBall")]
    [Category("Effect")]
    public SharpGlArcBall ArcBall
    {
        get { return _arcBall; }
        set
        {
            if (value == null) throw new System.NullReferenceException();
            _arcBall = value;
        }
    }

    public override void Push(OpenGL gl, SceneElement parentElement)
    {
        gl.PushMatrix();
        _arcBall.TransformMatrix(gl);
    }

    public override void Pop(OpenGL gl, SceneElement parentElement)
    {
        gl.PopMatrix();
    }
}
