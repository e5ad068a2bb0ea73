using SharpGL.SceneGraph.Cameras;

namespace Prisarix.Graphic.UI.UI.SharpGlControl;

/// <summary>
/// The scene that <see cref="SharpGlSceneControl"/> shows: its root container, the camera it is
/// looked at through and whether it has to be drawn again.
/// </summary>
public class SharpGlScene
{
    /// <summary>
    /// Makes a scene with an empty root container and a look-at camera.
    /// </summary>
    public SharpGlScene()
    {
        SceneContainer = new SharpGlSceneContainer { ParentScene = this };
        CurrentCamera = new LookAtCamera();
    }

    /// <summary>
    /// The root of the scene's elements.
    /// </summary>
    public SharpGlSceneContainer SceneContainer { get; }

    /// <summary>
    /// The camera the scene is drawn through.
    /// </summary>
    public Camera CurrentCamera { get; set; }

    /// <summary>
    /// True when the scene has changed and the next frame has to draw it again.
    /// </summary>
    public bool Render { get; set; }
}
