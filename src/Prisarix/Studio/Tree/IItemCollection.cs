using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Коллекция элементов дерева с уведомлениями об изменениях.
	/// </summary>
	/// <typeparam name="T">Тип элемента коллекции</typeparam>
	public interface IItemCollection<T> : IList<T>, INotifyCollectionChanged, INotifyPropertyChanged
	{
		/// <summary>
		/// Элемент по индексу.
		/// </summary>
		new T this[int index] { get; }

		/// <summary>
		/// Первый элемент с указанным именем или null.
		/// </summary>
		T this[string name] { get; }

		/// <summary>
		/// Возникает при добавлении, вставке, удалении элементов и очистке коллекции.
		/// </summary>
		new event EventHandler<ItemCollectionChangeEventArgs> CollectionChanged;

		/// <summary>
		/// Начинает групповое изменение: уведомления откладываются до парного вызова <see cref="EndUpdate"/>.
		/// </summary>
		void BeginUpdate();

		/// <summary>
		/// Завершает групповое изменение; если за время изменения коллекция менялась, сообщает об обновлении.
		/// </summary>
		void EndUpdate();

		/// <summary>
		/// Удаляет все элементы, удовлетворяющие условию.
		/// </summary>
		void Remove(Func<T, bool> predicate);
	}
}
