/*
 * Finds the data assembly item whose AssemblyName equals a loaded assembly's full name, searching
 * the composite's items through the adapter.
 */
using System.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Tree;

namespace Prisarix.Data
{
    /// <summary>
    /// Типизированная коллекция Assembly 
    /// </summary>
    internal class DataAssemblyCollection : ItemCollectionAdapter<DataAssembly, IDataAssembly>, IDataAssemblyCollection
    {
        #region Constructors

        public DataAssemblyCollection(Studio.Tree.IItemComposite itemComposite) : base(itemComposite)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Walks the items in enumeration order and returns the first whose AssemblyName equals
        /// assembly.FullName, or null if none does; the assembly argument must not be null, and an
        /// item whose AssemblyName is null never matches.
        /// </summary>
        public IDataAssembly this[Assembly assembly]
        {
            get
            {
                // The using block disposes the enumerator even when a match returns early.
                using (var e = GetEnumerator())
                    while (e.MoveNext())
                    {
                        var info = e.Current;
                        if (assembly.FullName == info.AssemblyName)
                            return info;
                    }

                return null;
            }
        }

        #endregion Properties
    }
}
