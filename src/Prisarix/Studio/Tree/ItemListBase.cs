using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Removal by a condition on the item interface. It lives in a base class so that, on a list of
	/// a concrete item type, a lambda binds to the typed overload of <see cref="ItemList{T}"/>
	/// without ambiguity, while a collection that is also seen as a collection of IItem still
	/// finds this overload.
	/// </summary>
	/// <typeparam name="T">Тип элемента списка</typeparam>
	[Serializable]
	public abstract class ItemListBase<T> where T : class, IItem
	{
		public abstract IEnumerator<T> GetEnumerator();

		public abstract bool Remove(T item);

		/// <summary>
		/// Удаляет все элементы, удовлетворяющие условию.
		/// </summary>
		public void Remove(Func<IItem, bool> predicate)
		{
			var toRemove = new List<T>();
			using (var enumerator = GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					if (predicate(enumerator.Current))
					{
						toRemove.Add(enumerator.Current);
					}
				}
			}

			foreach (var item in toRemove)
			{
				Remove(item);
			}
		}
	}
}
