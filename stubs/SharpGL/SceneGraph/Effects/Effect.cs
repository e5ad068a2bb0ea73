// Stand-in for SharpGL's Effect: state pushed before a node is drawn and popped after.
using SharpGL.SceneGraph.Core;

namespace SharpGL.SceneGraph.Effects
{
    /// <summary>State applied around the drawing of a node.</summary>
    public abstract class Effect
    {
        public abstract void Push(OpenGL gl, SceneElement parentElement);

        public abstract void Pop(OpenGL gl, SceneElement parentElement);
    }
}
