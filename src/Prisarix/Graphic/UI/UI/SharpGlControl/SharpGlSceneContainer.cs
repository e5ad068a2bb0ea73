using SharpGL.SceneGraph.Core;
using System.Xml.Serialization;

namespace Prisarix.Graphic.UI.UI.SharpGlControl;

/// <summary>
/// A custom <see cref="SceneElement"/> node for Scene Container
/// </summary>
public class SharpGlSceneContainer : SceneElement
{
    /// <summary>
    /// The constructor
    /// Sets the initial values for the container
    /// </summary>
    public SharpGlSceneContainer()
    {
        // Every container gets this same name; ParentScene starts null and XML serialization skips
        // it.
        Name = "SharpGl Scene Container";
    }

    /// <summary>
    /// The current instance of the <see cref="SharpGlScene"/> that this container is in
    /// </summary>
    [XmlIgnore]
    public SharpGlScene ParentScene { get; set; }
}
