// Stand-in for HelixToolkit's MeshBuilder: collects triangles, cylinders and cones into a mesh.
using System;
using System.Collections.Generic;
using SharpDX;

namespace HelixToolkit.SharpDX.Core
{
    /// <summary>Builds a triangle mesh piece by piece; <see cref="ToMesh"/> gives the result.</summary>
    public class MeshBuilder
    {
        private readonly List<Vector3> _positions = new List<Vector3>();
        private readonly List<Vector3> _normals = new List<Vector3>();
        private readonly List<int> _indices = new List<int>();

        /// <summary>Adds one triangle, its own three positions with the face normal.</summary>
        public void AddTriangle(Vector3 p0, Vector3 p1, Vector3 p2)
        {
            var normal = Vector3.Normalize(Vector3.Cross(p1 - p0, p2 - p0));
            int first = _positions.Count;
            _positions.Add(p0);
            _positions.Add(p1);
            _positions.Add(p2);
            _normals.Add(normal);
            _normals.Add(normal);
            _normals.Add(normal);
            _indices.Add(first);
            _indices.Add(first + 1);
            _indices.Add(first + 2);
        }

        /// <summary>Adds a cylinder from <paramref name="p1"/> to <paramref name="p2"/>, with caps at either end if asked.</summary>
        public void AddCylinder(Vector3 p1, Vector3 p2, float diameter = 1, int thetaDiv = 32, bool cap1 = true, bool cap2 = true)
        {
            var (u, v) = Across(p2 - p1);
            var radius = diameter / 2;
            var bottom = Ring(p1, u, v, radius, thetaDiv);
            var top = Ring(p2, u, v, radius, thetaDiv);
            for (int i = 0; i < thetaDiv; i++)
            {
                int j = (i + 1) % thetaDiv;
                AddTriangle(bottom[i], bottom[j], top[j]);
                AddTriangle(bottom[i], top[j], top[i]);
            }
            if (cap1)
            {
                Fan(p1, bottom, true);
            }
            if (cap2)
            {
                Fan(p2, top, false);
            }
        }

        /// <summary>Adds a cone with its base round <paramref name="origin"/> and its tip at <paramref name="apex"/>.</summary>
        public void AddCone(Vector3 origin, Vector3 apex, float baseRadius, bool baseCap, int thetaDiv)
        {
            var (u, v) = Across(apex - origin);
            var ring = Ring(origin, u, v, baseRadius, thetaDiv);
            for (int i = 0; i < thetaDiv; i++)
            {
                AddTriangle(ring[i], ring[(i + 1) % thetaDiv], apex);
            }
            if (baseCap)
            {
                Fan(origin, ring, true);
            }
        }

        /// <summary>The mesh built so far.</summary>
        public MeshGeometry3D ToMesh()
        {
            return new MeshGeometry3D
            {
                Positions = new List<Vector3>(_positions),
                Normals = new List<Vector3>(_normals),
                Indices = new List<int>(_indices),
            };
        }

        private void Fan(Vector3 center, Vector3[] ring, bool reversed)
        {
            for (int i = 0; i < ring.Length; i++)
            {
                int j = (i + 1) % ring.Length;
                if (reversed)
                {
                    AddTriangle(center, ring[j], ring[i]);
                }
                else
                {
                    AddTriangle(center, ring[i], ring[j]);
                }
            }
        }

        private static Vector3[] Ring(Vector3 center, Vector3 u, Vector3 v, float radius, int count)
        {
            var ring = new Vector3[count];
            for (int i = 0; i < count; i++)
            {
                double angle = 2 * Math.PI * i / count;
                ring[i] = center + (u * (float)Math.Cos(angle) + v * (float)Math.Sin(angle)) * radius;
            }
            return ring;
        }

        /// <summary>Two unit vectors square to the axis and to each other.</summary>
        private static (Vector3 U, Vector3 V) Across(Vector3 axis)
        {
            var direction = Vector3.Normalize(axis);
            var other = Math.Abs(direction.X) < 0.9f ? Vector3.UnitX : Vector3.UnitY;
            var u = Vector3.Normalize(Vector3.Cross(direction, other));
            var v = Vector3.Cross(direction, u);
            return (u, v);
        }
    }
}
