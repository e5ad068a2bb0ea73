/*
 * Adds a second view over the same list, typed as the interface K that T implements. Every K-based
 * member converts with "as T" and forwards to the ItemCollection members, so parent handling stays
 * in ItemCollectionBase. The new indexer hides the T indexer and returns K.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Reflection;

namespace Prisarix.Studio.Tree
{
	[Serializable]
	public class ItemCollectionAdapter<T, K> : ItemCollection<T>, IItemCollection<K> where T : Item, K where K : class, IItem
	{
		public ItemCollectionAdapter(IItemComposite itemComposite) : base(itemComposite)
		{}

		#region IItemCollection<K> Members
		K IItemCollection<K>.this[string name]
		{
			get { return this[name]; }
		}

		/// <summary>
		/// Func&lt;K, bool&gt; converts to Func&lt;T, bool&gt; through delegate contravariance
		/// because T derives from K, so the same predicate is passed to the base removal by
		/// condition.
		/// </summary>
		public void Remove(Func<K, bool> predicate)
		{
			base.Remove((Func<T, bool>)predicate);
		}

		void ICollection<K>.Add(K item)
		{
			var value = item as T;
			base.Add(value);
		}

		/// <summary>
		/// Unlike the IItem version, a null or non-T item throws ArgumentNullException here instead
		/// of being looked up.
		/// </summary>
		bool ICollection<K>.Contains(K item)
		{
			var value = item as T;
			if (value == null)
			{
				throw new ArgumentNullException();
			}
			return this.Contains(value);
		}

		/// <summary>
		/// Converts a snapshot of the items to a K array first, then copies it, so the usual
		/// Array.CopyTo bounds checks apply.
		/// </summary>
		void ICollection<K>.CopyTo(K[] array, int arrayIndex)
		{
			var list = Array.ConvertAll(ToArray(), item => item as K);
            list.CopyTo(array, arrayIndex);
		}

		bool ICollection<K>.Remove(K item)
		{
			var value = item as T;
			return base.Remove(value);
		}

		IEnumerator<K> IEnumerable<K>.GetEnumerator()
		{
			using (var enumerator = base.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					yield return enumerator.Current;
				}
			}
		}
		#endregion

		#region IList<K> Members
	    public int IndexOf(K item)
	    {
	        var value = item as T;
	        return base.IndexOf(value);
	    }

	    public void Insert(int index, K item)
	    {
	        var value = item as T;
	        base.Insert(index, value);
	    }

	    /// <summary>
	    /// Hides the T indexer, so code holding this type reads K. The setter stores null for a K
	    /// that is not a T.
	    /// </summary>
	    public new K this[int index]
	    {
	        get { return base[index] as K; }
	        set
	        {
	            var val = value as T;
	            base[index] = val;
	        }
	    }
	    #endregion
	}
}
