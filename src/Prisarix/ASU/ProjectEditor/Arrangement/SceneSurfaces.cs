using System.Collections.Generic;
using System.Linq;
using System.Windows;
using HelixToolkit.Wpf.SharpDX;
using Prisarix.Graphic.UI;
using Prisarix.Graphic.UI.UI.SharpGlControl;
using SharpGL.SceneGraph.Cameras;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Finds the scene surface a model viewer shows.
/// </summary>
public static class SceneSurfaces
{
    /// <summary>The parent group the viewers put the renderables under.</summary>
    private const string SceneGroup = "GroupModel3D";

    /// <summary>The scene surface a viewer is showing; <see langword="null"/> where it shows neither kind.</summary>
    public static ISceneSurface? Take(IGeometry3DViewerControl viewer)
    {
        Guard.ThrowIf.Argument.IsNull(viewer);

        if (Find<Viewport3DX>(viewer) is { } viewport)
        {
            // The viewport's own gestures are turned off so they do not fight the navigation here.
            viewport.UseDefaultGestures = false;
            viewport.ViewCubeTexture = SceneCube.Texture();
            SceneLights.Put(viewport);
            // Models are looked up on each call, since the viewer may rebuild them; a count that
            // does not match the entities gives no list.
            return new HelixSceneSurface(viewport, () => ModelsOf(viewport) is { } models ? OnePerEntity(viewer, models) : null);
        }

        // Only a scene aimed by a look-at camera can be steered; other cameras give no surface.
        if (Find<SharpGlSceneControl>(viewer) is { Scene: { CurrentCamera: LookAtCamera camera } scene } control)
        {
            // A procedural scene is aimed through its look-at camera.
            return new SharpGlSceneSurface(control, scene, camera,
                () => OnePerEntity(viewer, control.Polygons));
        }

        return null;
    }

    /// <summary>Finds the first logical descendant of the given type.</summary>
    private static T? Find<T>(object? parent)
        where T : DependencyObject
    {
        if (parent is not DependencyObject element)
        {
            return null;
        }

        // Depth first through the logical tree; the first match in that order wins.
        foreach (var child in System.Windows.LogicalTreeHelper.GetChildren(element).OfType<DependencyObject>())
        {
            if (child is T accepted)
            {
                return accepted;
            }

            if (Find<T>(child) is { } found)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// The models, when there is one for each entity of the viewer's graphic view.
    /// </summary>
    private static IReadOnlyList<T>? OnePerEntity<T>(IGeometry3DViewer viewer, IReadOnlyList<T> models)
    {
        var graphicView = viewer.GraphicView;
        // The highlight indexes models by entity, so it is only given a list when the counts
        // agree.
        return graphicView is null || models.Count != graphicView.Entities.Count ? null : models;
    }

    /// <summary>The models under the named parent group.</summary>
    private static IReadOnlyList<Element3D>? ModelsOf(Viewport3DX viewport)
        => viewport.Items.OfType<GroupModel3D>().FirstOrDefault(group => group.Name == SceneGroup)
        ?.Children.OfType<GroupModel3D>().FirstOrDefault()?.Children;
}
