/*
 * Collects per-object position arrays and merges them into one WPF MeshGeometry3D without first
 * copying them into a combined array. Append keeps a reference to each positions array and adds
 * its length and the index count to running totals. ToMesh wraps the list in
 * ImplicitPoint3DCollection, which yields all arrays back to back, and wraps the index total in
 * ImplicitInt32Collection, which yields 0, 1, 2 and so on. Those generated indices only describe
 * the geometry when each triangle owns its three positions in order, so callers must pass unshared
 * data whose index count equals its position count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Prisarix.Graphic.Services
{
  /// <summary>
  /// Класс для генерации сетки для объектов, для обьеденения этих сеток
  /// </summary>
  internal sealed class MeshBuilder
  {
    /// <summary>
    /// Arrays are stored by reference, so changing one after Append also changes the mesh that
    /// ToMesh later produces.
    /// </summary>
    private readonly List<Point3D[]> _positions = new();
    private int _triangleIndicesCount;
    private int _positionsCount;

    internal void Append(Point3D[] positions, IReadOnlyCollection<int> triangleIndices)
    {
      // Only the size of triangleIndices is recorded, not its values, because the indices in the
      // result are regenerated as a plain sequence.
      _positionsCount        += positions.Length;
      _triangleIndicesCount  += triangleIndices.Count;
      _positions.Add(positions);
    }

    /// <summary>
    /// Each call builds a new MeshGeometry3D from the current totals. The builder keeps its data,
    /// so later Append calls add to the next result.
    /// </summary>
    internal Geometry3D ToMesh()
      => new MeshGeometry3D
      {
        Positions       = new Point3DCollection(new ImplicitPoint3DCollection(_positions, _positionsCount)),
        TriangleIndices = new Int32Collection(new ImplicitInt32Collection(_triangleIndicesCount)),
      };

    private sealed class ImplicitInt32Collection : ICollection<Int32>
    {
      public ImplicitInt32Collection(int count)
      {
        this.Count      = count;
        this.IsReadOnly = false;
      }

      public int Count { get; }


      public bool IsReadOnly { get; }

      public IEnumerator<int> GetEnumerator() => new Int32CollectionEnumerator(this.Count);

      IEnumerator IEnumerable.GetEnumerator() => new Int32CollectionEnumerator(this.Count);

      public void Add(int item)
      {
        throw new NotSupportedException();
      }

      public void Clear()
      {
        throw new NotSupportedException();
      }

      public bool Contains(int item)
      {
        throw new NotSupportedException();
      }

      public void CopyTo(int[] array, int arrayIndex)
      {
        for (var i = 0; i < this.Count; i++)
        {
          // Each slot holds its own position number, giving an identity mapping into the
          // concatenated positions.
          array[i] = i;
        }
      }

      public bool Remove(int item)
      {
        throw new NotSupportedException();
      }

      private struct Int32CollectionEnumerator : IEnumerator<int>
      {
        private readonly int _max;

        public Int32CollectionEnumerator(int max)
        {
          _max     = max;
          // Starts one before the first value so that the first MoveNext lands on 0.
          Current  = -1;
        }


        public int Current { get; private set; }

        object IEnumerator.Current => this.Current;

        public bool MoveNext()
        {
          Current++;
          return Current < _max;
        }

        public void Reset()
          => Current = -1;

        public void Dispose() {}
      }
    }

    /// <summary>
    /// Presents the list of arrays as one flat sequence of points in list order. Count is the total
    /// passed in by ToMesh and is not recomputed from the list.
    /// </summary>
    private sealed class ImplicitPoint3DCollection : ICollection<Point3D>
    {
      private readonly List<Point3D[]> _positions;

      public ImplicitPoint3DCollection(List<Point3D[]> positions, int count)
      {
        _positions = positions;
        this.Count = count;
        this.IsReadOnly = false;
      }

      public int Count { get; }
      public bool IsReadOnly { get; }

      public IEnumerator<Point3D> GetEnumerator() => new Point3DCollectionEnumerator(_positions);

      IEnumerator IEnumerable.GetEnumerator() => new Point3DCollectionEnumerator(_positions);

      public void Add(Point3D item)
      {
        throw new NotSupportedException();
      }

      public void Clear()
      {
        throw new NotSupportedException();
      }

      public bool Contains(Point3D item)
      {
        throw new NotSupportedException();
      }

      public void CopyTo(Point3D[] array, int arrayIndex)
      {
        // offset is where the current array starts in the destination. After arrays of length 3
        // and 6, the next array is copied starting at index 9.
        var offset = 0;
        for (var i = 0; i < _positions.Count; i++)
        {
          Array.Copy(sourceArray:      _positions[i],
                     sourceIndex:      0,
                     destinationArray: array,
                     destinationIndex: offset,
                     length:           _positions[i].Length);
          offset += _positions[i].Length;
        }
      }

      public bool Remove(Point3D item)
      {
        throw new NotSupportedException();
      }

      private struct Point3DCollectionEnumerator : IEnumerator<Point3D>
      {
        private readonly List<Point3D[]> _positions;
        /// <summary>
        /// _i selects the array in the list and _j the point inside it. A _j of -1 means the
        /// enumerator is before the first point.
        /// </summary>
        private int _i;
        private int _j;

        public Point3DCollectionEnumerator(List<Point3D[]> positions)
        {
          _positions = positions;
          _i         = 0;
          _j         = -1;
        }


        public Point3D Current
        {
          get
          {
            try
            {
              return _positions[_i][_j];
            }
            catch (IndexOutOfRangeException e)
            {
              var b = new StringBuilder($"{nameof(_i)} = {_i}{nameof(_j)} = {_j}{nameof(_positions)}.Count = {_positions.Count})");
              b.Append(_i < _positions.Count ? $"{nameof(_positions)}[{nameof(_i)}].Length = {_positions[_i].Length}" : $"({nameof(_i)} = {_i}) < ({nameof(_positions)}.Count = {_positions.Count}");
              throw new InvalidOperationException(b.ToString(), e);
            }
            
          }
        }

        object IEnumerator.Current => this.Current;

        public bool MoveNext()
        {
          // Moves to the start of the next array once the current one is exhausted. Trace for
          // arrays [a,b] and [c]: the calls yield a (_j 0), then b (_j 1), then jump to _i 1, _j 0
          // for c. The fourth call returns false because no array follows and _j+1 reaches the
          // length.
          if ((_i + 1) < _positions.Count && (_j + 1) >= _positions[_i].Length)
          {
            _i++;
            _j = 0;
            return true;
          }

          // Stops on an empty list, because _i 0 is not below Count 0, or at the end of the last
          // array.
          if (_i >= _positions.Count || (_j + 1) >= _positions[_i].Length)
          {
            return false;
          }

          _j++;
          return true;
        }

        public void Reset()
        {
          _i = 0;
          _j = -1;
        }

        public void Dispose() { }
      }
    }
  }
}
