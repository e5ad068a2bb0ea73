// Stand-in for SharpGL's IRenderable and RenderMode: a scene node that draws itself.
namespace SharpGL.SceneGraph.Core
{
    /// <summary>Why a scene is drawn.</summary>
    public enum RenderMode
    {
        Render,
        HitTest,
        Design,
    }

    /// <summary>A scene node that draws itself.</summary>
    public interface IRenderable
    {
        void Render(OpenGL gl, RenderMode renderMode);
    }
}
