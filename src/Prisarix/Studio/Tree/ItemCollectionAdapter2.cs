/*
 * Extends ItemCollectionAdapter with a third view, typed as K2, a more derived interface than K1
 * that T also implements. The members mirror the K1 versions and forward to the same base members
 * with "as T" conversions. The new indexer hides the K1 one, so the K1 indexer is reached only
 * through a cast.
 */
using System;
using System.Collections.Generic;
using Prisarix.Studio.Reflection;

namespace Prisarix.Studio.Tree
{
	[Serializable]
	public class ItemCollectionAdapter2<T, K1, K2> : ItemCollectionAdapter<T, K1>, IItemCollection<K2> where T : Item, K1, K2 where K1 : class, IItem where K2 : class, IItem, K1
	{
		public ItemCollectionAdapter2(IItemComposite itemComposite)
			: base(itemComposite)
		{}

		#region IItemCollection<K2> Members
		K2 IItemCollection<K2>.this[string name]
		{
			get { return this[name]; }
		}

		/// <summary>
		/// Same contravariant delegate conversion as the K1 overload; here T derives from K2.
		/// </summary>
		public void Remove(Func<K2, bool> predicate)
		{
			base.Remove((Func<T, bool>)predicate);
		}

		void ICollection<K2>.Add(K2 item)
		{
			var value = item as T;
			base.Add(value);
		}

		/// <summary>
		/// Throws ArgumentNullException for a null or non-T item, as the K1 version does.
		/// </summary>
		bool ICollection<K2>.Contains(K2 item)
		{
			var value = item as T;
			if (value == null)
			{
				throw new ArgumentNullException();
			}
			return this.Contains(value);
		}

		/// <summary>
		/// Copies element by element with no length check, unlike the K1 version, which copies a
		/// converted snapshot.
		/// </summary>
		void ICollection<K2>.CopyTo(K2[] array, int arrayIndex)
		{
			var index = arrayIndex;
			foreach (var item in this)
			{
				array[index] = item;
				++index;
			}
		}

		bool ICollection<K2>.Remove(K2 item)
		{
			var value = item as T;
			return base.Remove(value);
		}

		IEnumerator<K2> IEnumerable<K2>.GetEnumerator()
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
		#region IList<K2> Members
	    public int IndexOf(K2 item)
	    {
	        var value = item as T;
	        return base.IndexOf(value);
	    }

	    public void Insert(int index, K2 item)
	    {
	        var value = item as T;
	        base.Insert(index, value);
	    }

	    /// <summary>
	    /// Hides the K1 indexer of the base adapter; reads return K2, and a K2 that is not a T is
	    /// stored as null.
	    /// </summary>
	    public new K2 this[int index]
	    {
	        get { return base[index] as K2; }
	        set
	        {
	            var val = value as T;
	            base[index] = val;
	        }
	    }
	    #endregion
	}
}
