/*
 * Walks a mesh's face edges in sorted order and yields each distinct edge once, as its two vertex
 * positions with a flag saying whether it is a silhouette edge for the given view direction.
 * Entries with equal Start and End are grouped only when adjacent, so the sorted order matters. An
 * edge with one face is a silhouette unless it or its triangle is degenerate. For an edge with
 * several faces, each face's wing is given a polar angle around the edge, measured from the plane
 * through the edge that contains the view direction. The smallest and largest of these angles
 * decide the flag. Degenerate edges and faces are skipped rather than reported.
 */
using System;
using System.Buffers;
using System.Collections.Generic;
using System.Numerics;
using System.Threading;

using Prisarix.Extensions;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette
{
    /// <summary>
    /// Foreach-able wrapper; each GetEnumerator call starts a fresh enumerator at the first edge,
    /// so the sequence can be walked more than once.
    /// </summary>
    internal readonly struct ClassifiedEdgesEnumerable
    {
        /// <summary>
        /// Compared with the dot product of two unit normals: dot &gt;= this means the normals are
        /// at most 150 degrees apart.
        /// </summary>
        private static readonly float HardAngleCos = MathF.Cos(150 * Constants.Deg2Rad);
        private const int HardAngleDeg = 150;
        /// <summary>
        /// Flag yielded for an edge that only one face uses.
        /// </summary>
        private const bool NotSharedEdgeIsSilhouette = true;
        
        private readonly MeshWithSortedFaceEdges _mesh;
        private readonly Vector3 _viewDirection;
        private readonly CancellationToken _cancellationToken;

        public ClassifiedEdgesEnumerable(
            in MeshWithSortedFaceEdges mesh,
            in Vector3 viewDirection,
            CancellationToken cancellationToken)
        {
            _mesh = mesh;
            _viewDirection = viewDirection;
            _cancellationToken = cancellationToken;
        }

        public ClassifiedEdgesEnumerator GetEnumerator()
        {
            return new ClassifiedEdgesEnumerator(_mesh, _viewDirection, _cancellationToken);
        }

        /// <summary>
        /// Mutable struct; copying it mid-walk copies its position too.
        /// </summary>
        internal struct ClassifiedEdgesEnumerator
        {
            private readonly Mesh _mesh;
            private readonly Vector3 _viewDirection;
            private readonly CancellationToken _cancellationToken;
            private readonly SortedFaceEdges _edges;
            /// <summary>
            /// Always points at the first entry of the next group of equal edges, because MoveNext
            /// advances by a whole group.
            /// </summary>
            private int _edgeIndex;

            public ClassifiedEdgesEnumerator(
                in MeshWithSortedFaceEdges mesh,
                in Vector3 viewDirection,
                CancellationToken cancellationToken)
            {
                _mesh = mesh.Mesh;
                _edges = mesh.Edges;
                _viewDirection = viewDirection;
                _cancellationToken = cancellationToken;
                _edgeIndex = 0;
                Current = default;
            }

            public ClassifiedOriginalEdge Current { get; private set; }

            /// <summary>
            /// Loops until it yields an edge or runs out; groups whose geometry is degenerate are
            /// consumed without yielding.
            /// </summary>
            public bool MoveNext()
            {
                while (_edgeIndex < _edges.Count)
                {
                    // Cancellation is checked once per edge group, not once per face.
                    _cancellationToken.ThrowIfCancellationRequested();

                    // Example: sorted entries (0,1),(0,1),(1,2) give a group of count 2 first,
                    // moving the index from 0 to 2, then a group of count 1.
                    FacesWithSharedEdgeRange facesWithSharedEdge = GetFacesSharingEdge(_edgeIndex, _edges);
                    _edgeIndex += facesWithSharedEdge.Count;
                    if (facesWithSharedEdge.Count == 1)
                    {
                        FaceEdge faceEdge = facesWithSharedEdge.Faces[0];
                        // Drops a lone edge seen end-on (parallel to the view) or one whose
                        // triangle has no area.
                        if (!EdgeProjectionAndTriangleAreNotDegenerate(faceEdge, _viewDirection))
                        {
                            continue;
                        }
                        
                        SetCurrent(facesWithSharedEdge.SharedStart, facesWithSharedEdge.SharedEnd, NotSharedEdgeIsSilhouette);
                        return true;
                    }

                    // Fails when the shared edge is parallel to the view or every face on it is
                    // degenerate; the group is then skipped.
                    if (!TryCalculatePolarAnglesOfFacesWithSharedEdge(
                        in facesWithSharedEdge,
                        out FacesWithSharedEdgeStatistics facesWithSharedEdgeStatistics))
                    {
                        continue;
                    }
                    
                    bool isSilhouette = DetermineIfSharedEdgeIsSilhouette(in facesWithSharedEdgeStatistics);
                        
                    SetCurrent(facesWithSharedEdge.SharedStart, facesWithSharedEdge.SharedEnd, isSilhouette);
                    return true;
                }

                return false;
            }
            
            /// <summary>
            /// Turns the vertex indices into positions and tags them with the mesh id.
            /// </summary>
            private void SetCurrent(int start, int end, bool isSilhouette)
            {
                IReadOnlyList<Vector3> vertices = _mesh.Vertices;
                Current = new ClassifiedOriginalEdge(new OriginalEdge(_mesh.Id, vertices[start], vertices[end]), isSilhouette);
            }
            
            /// <summary>
            /// Finds the faces with the smallest and largest polar angle around the shared edge,
            /// plus how many faces were usable.
            /// </summary>
            private bool TryCalculatePolarAnglesOfFacesWithSharedEdge(
                in FacesWithSharedEdgeRange facesWithSharedEdge,
                out FacesWithSharedEdgeStatistics facesWithSharedEdgeStatistics)
            {
                Vector3 sharedEdge = GetEdge(facesWithSharedEdge.SharedStart, facesWithSharedEdge.SharedEnd);
                // The zero direction is view × edge, which is perpendicular to both. Mapping x to
                // x × edge rotates the plane perpendicular to the edge by a fixed quarter turn. So
                // a face normal's angle from this reference equals the angle of the face's wing
                // from the view direction.
                if (!TryGetNormalizedCrossProduct(
                        in _viewDirection,
                        in sharedEdge,
                        Constants.MinNotZeroLengthOfVectorCrossViewDirection,
                        out Vector3 normalWithZeroPolarAngle))
                {
                    facesWithSharedEdgeStatistics = default;
                    return false;
                }
                
                // Sentinels are at 2π for the minimum and 0 for the maximum, so the first usable
                // face replaces both.
                FacePolarAngleAroundSharedEdge minPolarAngle = FacePolarAngleAroundSharedEdge.TwoPi(in normalWithZeroPolarAngle);
                FacePolarAngleAroundSharedEdge maxPolarAngle = FacePolarAngleAroundSharedEdge.Zero(in normalWithZeroPolarAngle);
                int notDegenerateFacesCount = 0;
                foreach (FaceEdge faceEdge in facesWithSharedEdge.Faces)
                {
                    // The normal (opposite − start) × edge points according to where the opposite
                    // vertex lies, not by face winding. Faces on either side of the edge therefore
                    // get different angles.
                    Vector3 edgeToOppositeVertex = GetEdge(facesWithSharedEdge.SharedStart, faceEdge.OppositeVertexInFace);
                    if (!TryGetNormalizedCrossProduct(
                            in edgeToOppositeVertex,
                            in sharedEdge,
                            Constants.MinNotZeroLengthOfTriangleNormal,
                            out Vector3 normal))
                    {
                        // Faces whose cross product is shorter than the threshold are ignored and
                        // not counted.
                        continue;
                    }
                    notDegenerateFacesCount++;

                    var other = new FacePolarAngleAroundSharedEdge(in sharedEdge, in normal, in normalWithZeroPolarAngle);
                    if (other < minPolarAngle)
                    {
                        minPolarAngle = other;
                    }
                    if (maxPolarAngle < other)
                    {
                        maxPolarAngle = other;
                    }
                }

                if (notDegenerateFacesCount == 0)
                {
                    facesWithSharedEdgeStatistics = default;
                    return false;
                }

                facesWithSharedEdgeStatistics = new FacesWithSharedEdgeStatistics(minPolarAngle, maxPolarAngle, notDegenerateFacesCount);
                return true;
            }
            
            /// <summary>
            /// Both thresholds apply to cross products of unnormalized vectors, so they scale with
            /// the edge and triangle sizes.
            /// </summary>
            private bool EdgeProjectionAndTriangleAreNotDegenerate(in FaceEdge faceEdge, in Vector3 viewDirection)
            {
                Vector3 edgeToOppositeVertex = GetEdgeToOppositeVertex(faceEdge);
                Vector3 edge = GetEdge(faceEdge);
                if (!TryGetNotZeroCrossProduct(in viewDirection, in edge, Constants.MinNotZeroLengthOfVectorCrossViewDirection, out _, out _))
                {
                    return false;
                }

                return TryGetNotZeroCrossProduct(in edge, in edgeToOppositeVertex, Constants.MinNotZeroLengthOfTriangleNormal, out _, out _);
            }
            
            private Vector3 GetEdge(int start, int end)
            {
                return _mesh.Vertices[end] - _mesh.Vertices[start];
            }
            
            private Vector3 GetEdge(in FaceEdge faceEdge)
            {
                return GetEdge(faceEdge.Start, faceEdge.End);
            }
            
            private Vector3 GetEdgeToOppositeVertex(in FaceEdge faceEdge)
            {
                return GetEdge(faceEdge.Start, faceEdge.OppositeVertexInFace);
            }

            /// <summary>
            /// Requires currentEdgeStartIndex &lt; edges.Count. The returned span always holds at
            /// least that one entry and ends at the first entry whose Start or End differs.
            /// </summary>
            private static FacesWithSharedEdgeRange GetFacesSharingEdge(int currentEdgeStartIndex, SortedFaceEdges edges)
            {
                var currentVertices = new EdgeVertices(edges[currentEdgeStartIndex].Start, edges[currentEdgeStartIndex].End);

                int nextEdgeStartIndex = currentEdgeStartIndex + 1;
                for (; nextEdgeStartIndex < edges.Count; nextEdgeStartIndex++)
                {
                    FaceEdge nextEdge = edges[nextEdgeStartIndex];
                    if (nextEdge.Start != currentVertices.Start || nextEdge.End != currentVertices.End)
                    {
                        break;
                    }
                }

                int count = nextEdgeStartIndex - currentEdgeStartIndex;
                return new FacesWithSharedEdgeRange(edges.AsSpan(currentEdgeStartIndex, count));
            }
            
            /// <summary>
            /// Checks in order: a single usable face, an extreme face seen edge-on, all wings on
            /// one side, then a sharp crease.
            /// </summary>
            private static bool DetermineIfSharedEdgeIsSilhouette(
                in FacesWithSharedEdgeStatistics facesWithSharedEdgeStatistics)
            {
                (FacePolarAngleAroundSharedEdge minPolarAngle, FacePolarAngleAroundSharedEdge maxPolarAngle, int notDegenerateFacesCount) = facesWithSharedEdgeStatistics;
                
                if (notDegenerateFacesCount == 1)
                {
                    return true;
                }
                
                // Angle near 0 with positive cosine means that face's wing points along the view
                // direction, so it is seen edge-on.
                if (minPolarAngle.IsCloseToZero() || maxPolarAngle.IsCloseToZero())
                {
                    return true;
                }

                // The minimum at π or more puts every wing in [π, 2π]. The maximum at π or less
                // puts every wing in [0, π]. Either way all faces lie on one side of the plane
                // through the edge and the view direction.
                if (AllTrianglesInTheSameHalfSpace(in minPolarAngle, in maxPolarAngle))
                {
                    return true;
                }

                // The normals' angle equals the angle between the two extreme wings, so this holds
                // when they meet at 150 degrees or less.
                return IsHardAngle(in minPolarAngle, in maxPolarAngle);
            }
            
            private static bool AllTrianglesInTheSameHalfSpace(in FacePolarAngleAroundSharedEdge minPolarAngle, in FacePolarAngleAroundSharedEdge maxPolarAngle)
            {
                return minPolarAngle.GreaterOrEqualToPiWithEps() || maxPolarAngle.LessOrEqualToPiWithEps();
            }
            
            private static bool IsHardAngle(in FacePolarAngleAroundSharedEdge minPolarAngle, in FacePolarAngleAroundSharedEdge maxPolarAngle)
            {
                return Vector3.Dot(minPolarAngle.FaceNormal, maxPolarAngle.FaceNormal) >= HardAngleCos;
            }

            private static bool TryGetNormalizedCrossProduct(
                in Vector3 v1,
                in Vector3 v2,
                float eps,
                out Vector3 normalizedCrossProduct)
            {
                if (!TryGetNotZeroCrossProduct(in v1, in v2, eps, out var crossProduct, out float crossProductLength))
                {
                    normalizedCrossProduct = default;
                    return false;
                }

                normalizedCrossProduct = crossProduct / crossProductLength;
                return true;
            }
            
            /// <summary>
            /// Returns the raw cross product and its length even when the test fails; the callers
            /// then ignore them.
            /// </summary>
            private static bool TryGetNotZeroCrossProduct(
                in Vector3 v1,
                in Vector3 v2,
                float eps,
                out Vector3 crossProduct,
                out float crossProductLength)
            {
                crossProduct = Vector3.Cross(v1, v2);
                crossProductLength = crossProduct.Length();
                return crossProductLength >= eps;
            }

            private readonly record struct EdgeVertices(int Start, int End);
            
            private readonly ref struct FacesWithSharedEdgeRange
            {
                public FacesWithSharedEdgeRange(ReadOnlySpan<FaceEdge> faces)
                {
                    Faces = faces;
                }

                public ReadOnlySpan<FaceEdge> Faces { get; }
                public int SharedStart => Faces[0].Start;
                public int SharedEnd => Faces[0].End;
                public int Count => Faces.Length;
            }
            
            /// <summary>
            /// Stores an angle in [0, 2π) without calling an inverse trig function. It keeps the
            /// cosine, the signed sine (_halfPlaneCriterion) and which half it falls in.
            /// </summary>
            private readonly record struct FacePolarAngleAroundSharedEdge
            {
                private readonly float _cos;
                private readonly float _halfPlaneCriterion;

                private FacePolarAngleAroundSharedEdge(float cos, float halfPlaneCriterion, bool lessOrEqualToPiExact, in Vector3 faceNormal)
                {
                    _cos = cos;
                    _halfPlaneCriterion = halfPlaneCriterion;
                    LessOrEqualToPiExact = lessOrEqualToPiExact;
                    FaceNormal = faceNormal;
                }

                public FacePolarAngleAroundSharedEdge(in Vector3 sharedEdge, in Vector3 faceNormal, in Vector3 normalWithZeroPolarAngle)
                {
                    _cos = Vector3.Dot(normalWithZeroPolarAngle, faceNormal);
                    float length = sharedEdge.Length();
                    // Both inputs are unit vectors perpendicular to the edge, so after dividing by
                    // the edge length this is the signed sine. Example: reference (1,0,0), normal
                    // (0,1,0), edge (0,0,2) gives 2/2 = 1, which is 90 degrees.
                    _halfPlaneCriterion = Vector3.Dot(sharedEdge, Vector3.Cross(normalWithZeroPolarAngle, faceNormal));
                    _halfPlaneCriterion /= length;
                    // A sine of exactly zero counts as the lower half, so both 0 and π fall there.
                    LessOrEqualToPiExact = _halfPlaneCriterion >= NumericConstants.Zero;
                    FaceNormal = faceNormal;
                }

                public Vector3 FaceNormal { get; }
                private bool LessOrEqualToPiExact { get; }

                public bool IsCloseToZero()
                {
                    return IsCloseToZeroOrPi() && _cos > NumericConstants.Zero;
                }

                private bool IsCloseToPi()
                {
                    return IsCloseToZeroOrPi() && _cos < NumericConstants.Zero;
                }

                /// <summary>
                /// Uses a fixed 1e-7 tolerance on the sine, independent of the degeneracy
                /// thresholds.
                /// </summary>
                private bool IsCloseToZeroOrPi()
                {
                    return _halfPlaneCriterion.EqualsWithEpsilon(NumericConstants.Zero, 1.0e-07f);
                }

                /// <summary>
                /// Both tests accept angles near π, so a face at π counts for either half.
                /// </summary>
                public bool LessOrEqualToPiWithEps()
                {
                    return LessOrEqualToPiExact || IsCloseToPi();
                }

                public bool GreaterOrEqualToPiWithEps()
                {
                    return !LessOrEqualToPiExact || IsCloseToPi();
                }

                /// <summary>
                /// Every angle in [0, π] sorts before every angle in the upper half. Within [0, π]
                /// a larger cosine is smaller, e.g. 60° (cos 0.5) &lt; 120° (cos −0.5). Within the
                /// upper half a smaller cosine is smaller, e.g. 240° (cos −0.5) &lt; 300° (cos
                /// 0.5).
                /// </summary>
                public static bool operator <(FacePolarAngleAroundSharedEdge lhs, FacePolarAngleAroundSharedEdge rhs)
                {
                    if (lhs.LessOrEqualToPiExact)
                    {
                        return !rhs.LessOrEqualToPiExact || lhs._cos > rhs._cos;
                    }

                    return !rhs.LessOrEqualToPiExact && lhs._cos < rhs._cos;
                }

                public static bool operator >(FacePolarAngleAroundSharedEdge lhs, FacePolarAngleAroundSharedEdge rhs)
                {
                    return rhs < lhs;
                }

                public static FacePolarAngleAroundSharedEdge Zero(in Vector3 normalWithZeroPolarAngle)
                {
                    return new FacePolarAngleAroundSharedEdge(1f, NumericConstants.Zero, true, in normalWithZeroPolarAngle);
                }
                
                /// <summary>
                /// Same cosine and sine as Zero, but marked as the upper half, so it sorts after
                /// every real angle.
                /// </summary>
                public static FacePolarAngleAroundSharedEdge TwoPi(in Vector3 normalWithZeroPolarAngle)
                {
                    return new FacePolarAngleAroundSharedEdge(1f, NumericConstants.Zero, false, in normalWithZeroPolarAngle);
                }
            }

            /// <summary>
            /// Result of TryCalculatePolarAnglesOfFacesWithSharedEdge, deconstructed by
            /// DetermineIfSharedEdgeIsSilhouette.
            /// </summary>
            private readonly record struct FacesWithSharedEdgeStatistics(
                FacePolarAngleAroundSharedEdge MinPolarAngle,
                FacePolarAngleAroundSharedEdge MaxPolarAngle,
                int NotDegenerateFacesCount);
        }
    }
}
