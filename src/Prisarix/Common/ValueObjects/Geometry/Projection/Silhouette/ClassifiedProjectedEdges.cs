using System;
using Prisarix.Common.Guard;

namespace Prisarix.Common.ValueObjects.Geometry.Projection.Silhouette;

/// <summary>
/// Ostateczny wynik rzutowania siatki
/// </summary>
internal sealed class ClassifiedProjectedEdges : IDisposable
{
    /// <summary>
    /// Holds the outline edges; after Dispose this is reset to its default value, so the properties
    /// then return an empty default list.
    /// </summary>
    private NativeList<ProjectedEdge> _silhouette;
    private NativeList<ProjectedEdge> _nonSilhouette;

    /// <summary>
    /// Takes the builder's lists by ref so Move can transfer their storage into this object,
    /// leaving the builder with lists it no longer owns.
    /// </summary>
    private ClassifiedProjectedEdges(
        ref NativeList<ProjectedEdge> silhouette,
        ref NativeList<ProjectedEdge> nonSilhouette)
    {
        _silhouette = silhouette.Move();
        _nonSilhouette = nonSilhouette.Move();
    }

    /// <summary>
    /// Krawędzie konturu
    /// </summary>
    public NativeList<ProjectedEdge> Silhouette => _silhouette;

    /// <summary>
    /// Pozostałe widoczne krawędzie
    /// </summary>
    public NativeList<ProjectedEdge> NonSilhouette => _nonSilhouette;

    /// <summary>
    /// Zwraca referencję do listy konturu. Zachować ostrożność!
    /// </summary>
    internal ref NativeList<ProjectedEdge> SilhouetteRef()
    {
        // Returning by ref lets callers modify or replace the owned list in place; anything they
        // put there is disposed by Dispose.
        return ref _silhouette;
    }

    /// <summary>
    /// Usuwa wszystkie krawędzie nie będące konturem celem zwolnienia pamięci. Używać z ostrożnością!
    /// </summary>
    internal void DisposeNonSilhouette()
    {
        _nonSilhouette.Dispose();
        // Resetting to default means the later Dispose call acts on a default list rather than the
        // one just released.
        _nonSilhouette = default;
    }

    /// <summary>
    /// Tworzy obiekt budujący zbiór obiektów reprezentujących rzutowany krawędzie
    /// </summary>
    /// <param name="expectedSilhouetteElements">Przewidywana liczba elementów należących do konturu</param>
    /// <param name="expectedNonSilhouetteElements">Przewidywana liczba pozostałych elementów</param>
    public static Builder CreateBuilder(
        int expectedSilhouetteElements = 0,
        int expectedNonSilhouetteElements = 0)
    {
        return new Builder(
            expectedSilhouetteElements,
            expectedNonSilhouetteElements);
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Both lists are owned here, so every instance must be disposed once; each field is reset
        // afterwards so a second call does not act on released storage.
        _silhouette.Dispose();
        _nonSilhouette.Dispose();
        _silhouette = default;
        _nonSilhouette = default;
    }

    /// <summary>
    /// Buduje rzutowany krawędzie
    /// </summary>
    internal struct Builder : IDisposable
    {
        private NativeList<ProjectedEdge> _silhouetteEdges;
        private NativeList<ProjectedEdge> _nonSilhouetteEdges;
        /// <summary>
        /// Set once Build has handed the lists over; from then on Add and Build throw.
        /// </summary>
        private bool _alreadyBuilt;

        public Builder(
            int expectedSilhouetteElements = 0,
            int expectedNonSilhouetteElements = 0)
        {
            // The expected counts only size the initial capacity; zero is the default.
            _silhouetteEdges = new(expectedSilhouetteElements);
            _nonSilhouetteEdges = new(expectedNonSilhouetteElements);
            _alreadyBuilt = false;
        }

        /// <summary>
        /// Dodaje nową rzutowaną krawędź
        /// </summary>
        /// <param name="edge">Rzutowana krawędź</param>
        /// <param name="isSilhouette">PF jeżeli krawędź należy do konturu</param>
        public void Add(
            in ProjectedEdge edge,
            bool isSilhouette)
        {
            ThrowIfAlreadyBuilt();

            if (isSilhouette)
                _silhouetteEdges.Add(edge);
            else
                _nonSilhouetteEdges.Add(edge);
        }

        /// <summary>
        /// Tworzy listę rzutowanych krawędzi
        /// </summary>
        public ClassifiedProjectedEdges Build()
        {
            ThrowIfAlreadyBuilt();
            // Marked before the lists move, so a second Build cannot hand the same storage to two
            // owners.
            _alreadyBuilt = true;

            return new(
                ref _silhouetteEdges,
                ref _nonSilhouetteEdges);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            // Still needed after Build: Move leaves the builder's fields in the state that Move
            // produces, and disposing covers a builder that was never built.
            _silhouetteEdges.Dispose();
            _nonSilhouetteEdges.Dispose();
            _silhouetteEdges = default;
            _nonSilhouetteEdges = default;
        }

        private void ThrowIfAlreadyBuilt()
        {
            Guard.ThrowIf.Precondition.Failed(!_alreadyBuilt, "Do not use builder after Build()");
        }
    }
}
