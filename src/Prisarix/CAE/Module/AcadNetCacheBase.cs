/*
 * Fills a sorted cache from objects opened into a freshly created net. Callers register integer
 * bank types through AddType. On initialization the bank collection is loaded, the ids of each
 * registered type are opened into one new net, and that net is passed to the subclass's
 * UpdateCache. A type only takes part in an initialization if it was added before that
 * initialization ran.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Cad.Impl;
using Prisarix.Acad.Module;
using Prisarix.Acad.Net;

namespace Prisarix.CAE.Module
{
    public abstract class AcadNetCacheBase<T> : SortedCacheBase<T>, IUgoTypeRegistrable
    {
        protected AcadNetCacheBase(IWoBankCollection bankCollectionService, IAcadNetFactory netFactory
                                   , IComparer<T> comparer = null)
            : base(comparer)
        {
            Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));
            _bankCollectionService = bankCollectionService;
            _netFactory = netFactory;
        }

        private readonly IWoBankCollection _bankCollectionService;
        private readonly IAcadNetFactory _netFactory;

        /// <summary>
        /// Bank types in the order they were added; duplicates are kept, so a type added twice has
        /// its ids read twice.
        /// </summary>
        private readonly List<int> _types = new List<int>();

        public void AddType(int value)
        {
            _types.Add(value);
        }

        protected override void InitializeCache()
        {
            var net = _netFactory.NewNet();
            LoadTypes(net);
            UpdateCache(net);
        }

        private void LoadTypes(IAcadNet net)
        {
            _bankCollectionService.LoadBank();
            foreach (var bankType in _types)
            {
                _bankCollectionService.GetBankColl(out var contourIds, bankType);
                // A null id collection for any registered type throws here rather than being
                // skipped, which aborts the whole load before UpdateCache is reached.
                Guard.ThrowIf.Variable.IsNull(contourIds, nameof(contourIds));
                foreach (var objectId in contourIds)
                {
                    net.OpenObject(objectId);
                }
            }
        }

        /// <summary>
        /// Receives the net after the objects of every registered type have been opened into it.
        /// </summary>
        protected abstract void UpdateCache(IAcadNet net);
    }
}
