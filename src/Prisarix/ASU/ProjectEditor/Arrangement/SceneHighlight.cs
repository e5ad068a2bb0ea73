using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Windows.Media;
using HelixToolkit.Wpf.SharpDX;
using Prisarix.Graphic.UI.UI.SharpGlControl;
using SharpGL.SceneGraph.Assets;
using SharpGL.SceneGraph.Primitives;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Draws picked entities in the lit colour, over whichever scene surface is on screen.
/// </summary>
public sealed class SceneHighlight
{
    /// <summary>
    /// Each entry puts back one model's earlier material; it holds only what the latest call
    /// painted.
    /// </summary>
    private readonly List<Action> _restore = [];

    /// <summary>The lit colour of a picked entity.</summary>
    public static Color Picked { get; } = Color.FromRgb(30, 110, 235);

    /// <summary>
    /// Paints the named entities' models, putting back what an earlier call painted.
    /// </summary>
    public void Show(IReadOnlyList<Element3D> models, ImmutableArray<int> entities)
    {
        Guard.ThrowIf.Argument.IsNull(models);
        // The earlier highlight goes first, so a model picked twice gets its own material back,
        // not the lit one.
        Restore();

        var tint = new SharpDX.Color4(Picked.R / 255f, Picked.G / 255f, Picked.B / 255f, 1f);
        var material = new PhongMaterial { AmbientColor = tint, DiffuseColor = tint };

        // Indexes past the end of the list are skipped, and models without a material are passed
        // over.
        foreach (var model in entities.Where(index => index < models.Count).Select(index => models[index]).OfType<MaterialGeometryModel3D>())
        {
            // Captured per model, so each undo restores that model's own material.
            var material0 = model.Material;
            model.Material = material;
            _restore.Add(() => model.Material = material0);
        }
    }

    /// <summary>
    /// Paints the named entities' polygons, and asks a procedural scene to draw them again.
    /// </summary>
    public void Show(IReadOnlyList<Polygon> polygons, SharpGlScene scene, ImmutableArray<int> entities)
    {
        Guard.ThrowIf.Argument.IsNull(polygons);
        Guard.ThrowIf.Argument.IsNull(scene);
        // Putting the old materials back here also asks the scene to redraw.
        Restore();

        var material = new SharpGL.SceneGraph.Assets.Material { Diffuse = System.Drawing.Color.FromArgb(Picked.R, Picked.G, Picked.B) };
        foreach (var polygon in entities.Where(index => index < polygons.Count).Select(index => polygons[index]))
        {
            var material0 = polygon.Material;
            polygon.Material = material;
            _restore.Add(() =>
            {
                polygon.Material = material0;
                scene.Render = true;
            });
        }

        // Redraws even when nothing was painted, so a restored selection still shows.
        scene.Render = true;
    }

    /// <summary>Puts back the materials the last call replaced.</summary>
    private void Restore()
    {
        foreach (var restore in _restore)
        {
            restore();
        }

        _restore.Clear();
    }
}
