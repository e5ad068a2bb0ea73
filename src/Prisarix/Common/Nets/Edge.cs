/*
 * Plain mutable edge between two nodes, with an optional connector node and a length that
 * subclasses may compute by overriding. IsCyclic is the flag the depth-first walk sets on links
 * that reach an already visited node.
 */
using System;

namespace Prisarix.Common.Nets
{
    [Serializable]
    public class Edge : IEdge
    {
        private INode _source;
        private INode _target;
        private INode _connector;
        private double _length;
        private bool _isCyclic;

        public INode Source
        {
            get => _source;
            set => _source = value;
        }

        public INode Target
        {
            get => _target;
            set => _target = value;
        }

        public INode Connector
        {
            get => _connector;
            set => _connector = value;
        }

        public virtual double Length
        {
            get => _length;
            set => _length = value;
        }

        public bool IsCyclic
        {
            get => _isCyclic;
            set => _isCyclic = value;
        }
    }
}
