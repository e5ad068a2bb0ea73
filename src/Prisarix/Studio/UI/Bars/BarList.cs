using Prisarix.Platform.FormExtension;
using Prisarix.Studio.Core;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Studio.UI.Bars
{
    /// <summary>
    /// Represents the list of bars.
    /// </summary>
    public class BarList : IBars
    {
        #region IBars Members

        /// <summary>
        /// Returns the bar by its name.
        /// </summary>
        /// <param name="name">The bar name.</param>
        /// <returns>The bar object.</returns>
        public ICommandBar this[string name]
        {
            get
            {
                // A null name yields no bar instead of letting the dictionary throw.
                if (name == null)
                {
                    return null;
                }

                // An unknown name yields null.
                return _list.GetValueOrDefault(name);
            }
        }

        /// <summary>
        /// Returns the number of bars in the list.
        /// </summary>
        public int Count
        {
            get { return _list.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            // Bars are enumerated in the dictionary's own order, not by Index.
            return _list.Values.GetEnumerator();
        }

        public void Add(ICommandBar bar)
        {
            // The name is the key, so two bars with one name cannot both be listed; a null name
            // makes the dictionary throw.
            if (!_list.TryAdd(bar.Name, bar))
            {
                throw new System.Exception("Bars.Add(). The collection already contains the bar with the same name");
            }
        }

        public void Clear()
        {
            _list.Clear();
        }

        #endregion

        /// <summary>
        /// The list of bars.
        /// </summary>
        private readonly Dictionary<string, ICommandBar> _list = [];
    }
}
