using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using Prisarix.Acad;
using Prisarix.CAE.ChecksLib;
using Prisarix.Common.Nets;
using Prisarix.SCS;

namespace Prisarix.Tests.Ops
{
    /// <summary>
    /// A Moq'd net for the OPS checks whose nodes are the mocks a test adds, and mocks whose list-returning members
    /// (GetNodes, GetChildren ...) answer empty lists unless set up, as an empty drawing does.
    /// </summary>
    internal sealed class OpsNet
    {
        private static readonly EmptyLists Empty = new EmptyLists();
        private readonly List<INode> _nodes = new List<INode>();

        public OpsNet()
        {
            Net = Of<IAcadNet>();
            Net.SetupGet(n => n.Nodes).Returns(_nodes);
        }

        public Mock<IAcadNet> Net { get; }

        /// <summary>A mock of T whose lists are empty until set up (a drawing node when T is a device).</summary>
        public static Mock<T> Of<T>() where T : class
        {
            var mock = new Mock<T> { DefaultValueProvider = Empty };
            if (typeof(IBusDevice).IsAssignableFrom(typeof(T)))
            {
                // a device of the drawing is a node: the checks' errors keep nodes only
                mock.As<IAcadNode>();
            }

            return mock;
        }

        /// <summary>Adds a node to the net's nodes and to GetNodes of the type T.</summary>
        public T Add<T>(Mock<T> node) where T : class
        {
            _nodes.Add((INode)node.Object);
            Net.Setup(n => n.GetNodes<T>()).Returns(_nodes.OfType<T>().ToList());
            return node.Object;
        }

        /// <summary>Runs the check named by its class among the descendants of a check group, after a run of the whole group.</summary>
        public static CaeBaseCheck Run(CaeBaseCheck group, string name)
        {
            group.DoCheck();
            return Find(group, name) ?? throw new InvalidOperationException(name + " is not listed");
        }

        private static CaeBaseCheck Find(CaeBaseCheck check, string name) =>
            check.GetType().Name == name
                ? check
                : check.GetChildren<CaeBaseCheck>().Select(child => Find(child, name)).FirstOrDefault(found => found != null);

        private sealed class EmptyLists : LookupOrFallbackDefaultValueProvider
        {
            public EmptyLists()
            {
                Register(typeof(Array), (type, mock) => Array.CreateInstance(type.GetElementType(), 0));
                Register(typeof(List<>), (type, mock) => Activator.CreateInstance(type));
                foreach (var list in new[] { typeof(IEnumerable<>), typeof(IReadOnlyList<>), typeof(IReadOnlyCollection<>), typeof(IList<>), typeof(ICollection<>) })
                {
                    Register(list, (type, mock) => Array.CreateInstance(type.GetGenericArguments()[0], 0));
                }
            }
        }
    }
}
