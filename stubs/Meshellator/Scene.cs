// Stand-in for Meshellator, written from its callers: an imported scene, its meshes and their materials.
using System.Collections.Generic;
using System.IO;
using Nexus;
using Nexus.Graphics.Colors;

namespace Meshellator
{
    /// <summary>
    /// Reads a model file into a scene.
    /// </summary>
    public interface IAssetImporter
    {
        Scene ImportFile(Stream stream, string fileName);
    }

    /// <summary>
    /// The meshes of an imported model.
    /// </summary>
    public sealed class Scene
    {
        public List<Mesh> Meshes { get; } = new List<Mesh>();
    }

    /// <summary>
    /// A triangle mesh: every three indices into <see cref="Positions"/> make one triangle, all of one material.
    /// </summary>
    public sealed class Mesh
    {
        public Mesh(List<Point3D> positions, List<int> indices, Material material)
        {
            Positions = positions;
            Indices = indices;
            Material = material;
        }

        public List<Point3D> Positions { get; }

        public List<int> Indices { get; }

        public Material Material { get; }
    }

    /// <summary>
    /// A surface's material; a mesh without one has the default material, a middle grey.
    /// </summary>
    public sealed class Material
    {
        public string Name { get; set; }

        public ColorRgbF DiffuseColor { get; set; } = new ColorRgbF(0.5f, 0.5f, 0.5f);
    }
}
