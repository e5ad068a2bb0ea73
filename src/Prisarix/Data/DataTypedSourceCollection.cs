/*
 * Keeps the data-typed sources of an item composite in the adapter's ordered list and also in a
 * side dictionary keyed by each source's DataType.Type, so a source can be found by type without a
 * scan. Add, Insert, Remove and Clear each update both stores. The lookup by name still scans the
 * list.
 */
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <inheritdoc cref="Prisarix.Studio.Tree.ItemCollectionAdapter{DataTypedSource, IDataTypedSource}" />
    /// <inheritdoc cref="IDataTypedSourceCollection" />
    internal class DataTypedSourceCollection
        : ItemCollectionAdapter<DataTypedSource, IDataTypedSource>, IDataTypedSourceCollection
    {
        /// <summary>
        /// Mirrors the list. Each CLR type maps to at most one source, so adding a second source
        /// for the same type makes Dictionary.Add throw ArgumentException.
        /// </summary>
        private readonly Dictionary<Type, IDataTypedSource> _dictByType = new Dictionary<Type, IDataTypedSource>();

        public DataTypedSourceCollection(IItemComposite itemComposite)
            : base(itemComposite)
        {
        }

        public override void Add(DataTypedSource item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            base.Add(item);
            _dictByType.Add(item.DataType.Type, item);
        }

        public override void Insert(int index, DataTypedSource item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            base.Insert(index, item);
            _dictByType.Add(item.DataType.Type, item);
        }

        public override bool Remove(DataTypedSource item)
        {
            Guard.ThrowIf.Argument.IsNull(item, nameof(item));
            _dictByType.Remove(item.DataType.Type);
            return base.Remove(item);
        }

        public override void Clear()
        {
            base.Clear();
            _dictByType.Clear();
        }

        public IDataTypedSource this[Type type]
        {
            get
            {
                // A missing type throws KeyNotFoundException carrying the type's full name, and a
                // stored null throws NullReferenceException.
                if (!_dictByType.ContainsKey(type))
                {
                    throw new KeyNotFoundException(type.FullName);
                }

                return _dictByType[type] ?? throw new NullReferenceException();
            }
        }

        /// <exception cref="KeyNotFoundException" />
        /// <exception cref="NullReferenceException" />
        public IDataTypedSource this[IDataType dataType]
        {
            get
            {
                // Same lookup as the Type indexer, keyed by the data type's CLR type.
                if (!_dictByType.ContainsKey(dataType.Type))
                {
                    throw new KeyNotFoundException(dataType.Type.FullName);
                }

                return _dictByType[dataType.Type] ?? throw new NullReferenceException();
            }
        }

        IDataTypedSource IItemCollection<IDataTypedSource>.this[string name]
        {
            get
            {
                // Linear scan of the base class's _children that matches either the current name
                // or the data type's OldName, so a former name still resolves. The comparison is
                // ordinal and case-sensitive, and the result is null when nothing matches.
                return _children.FirstOrDefault(item => string.Equals(item.Name, name)
                                                        || string.Equals(item.DataType.OldName, name));
            }
        }
    }
}
