using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Элемент дерева, содержащий дочерние элементы.
	/// </summary>
	[Serializable]
	public class ItemComposite : Item, IItemComposite
	{
		/// <summary>
		/// Created on first access through CreateItemCollection, so a derived type's fields are set
		/// before its collection is built.
		/// </summary>
		private IItemCollection<IItem> _children;

		private bool _isCategorized;
		private bool _isSorted;

		#region Конструкторы
		public ItemComposite()
		{}

		/// <summary>
		/// Конструктор для создания копии (без дочерних элементов)
		/// </summary>
		/// <param name="item">Объект-источник</param>
		public ItemComposite(ItemComposite item) : base(item)
		{
			_isCategorized = item._isCategorized;
			_isSorted = item._isSorted;
		}
		#endregion

		#region Children
		/// <summary>
		/// Дочерние элементы.
		/// </summary>
		public virtual IItemCollection<IItem> Children
		{
			get { return _children ?? (_children = CreateItemCollection()); }
		}

		/// <summary>
		/// Создаёт коллекцию дочерних элементов. Переопределяется, чтобы ограничить тип дочерних элементов.
		/// </summary>
		protected virtual IItemCollection<IItem> CreateItemCollection()
		{
			return new ItemCollection<Item>(this);
		}

		/// <summary>
		/// The first child of type <typeparamref name="T"/>, or null.
		/// </summary>
		public T GetChild<T>() where T : class
		{
			foreach (var child in Children)
			{
				if (child is T typed)
				{
					return typed;
				}
			}

			return null;
		}

		/// <summary>
		/// Непосредственные дочерние элементы типа T.
		/// </summary>
		public List<T> GetChildren<T>() where T : class
		{
			var result = new List<T>();
			foreach (var child in Children)
			{
				if (child is T typed)
				{
					result.Add(typed);
				}
			}
			return result;
		}

		/// <summary>
		/// Дочерние элементы типа T на всех уровнях вложенности, в порядке обхода в глубину.
		/// </summary>
		public List<T> GetChildrenRecursively<T>() where T : class, IItem
		{
			var result = new List<T>();
			CollectChildren(this, result);
			return result;
		}

		private static void CollectChildren<T>(IItemComposite composite, List<T> result) where T : class, IItem
		{
			foreach (var child in composite.Children)
			{
				if (child is T typed)
				{
					result.Add(typed);
				}
				if (child is IItemComposite childComposite)
				{
					CollectChildren(childComposite, result);
				}
			}
		}

		/// <summary>
		/// Сортирует все дочерние элементы по их <see cref="IComparable"/>; равные сохраняют порядок.
		/// </summary>
		public void Sort()
		{
			Sort<IItem>();
		}

		/// <summary>
		/// Сортирует дочерние элементы типа T между собой (по их <see cref="IComparable"/>, равные
		/// сохраняют порядок); элементы других типов остаются на своих местах.
		/// </summary>
		public void Sort<T>() where T : class
		{
			Sort<T>(Comparer<T>.Default.Compare);
		}

		/// <summary>
		/// Сортирует дочерние элементы типа T между собой по <paramref name="comparison"/> (равные
		/// сохраняют порядок); элементы других типов остаются на своих местах.
		/// </summary>
		public void Sort<T>(Comparison<T> comparison) where T : class
		{
			if (comparison == null)
				throw new ArgumentNullException(nameof(comparison));

			var children = Children;
			var slots = new List<int>();
			var items = new List<T>();
			for (var i = 0; i < children.Count; i++)
			{
				if (children[i] is T typed)
				{
					slots.Add(i);
					items.Add(typed);
				}
			}

			if (items.Count < 2)
			{
				return;
			}

			var order = new List<int>(items.Count);
			for (var i = 0; i < items.Count; i++)
			{
				order.Add(i);
			}

			// List.Sort is not stable: ties are broken by the original position.
			order.Sort((a, b) =>
			{
				var result = comparison(items[a], items[b]);
				return result != 0 ? result : a.CompareTo(b);
			});

			var isSorted = true;
			for (var i = 0; i < order.Count; i++)
			{
				if (order[i] != i)
				{
					isSorted = false;
					break;
				}
			}

			if (isSorted)
			{
				return;
			}

			children.BeginUpdate();
			try
			{
				for (var i = slots.Count - 1; i >= 0; i--)
				{
					children.RemoveAt(slots[i]);
				}

				for (var i = 0; i < slots.Count; i++)
				{
					children.Insert(slots[i], (IItem)items[order[i]]);
				}
			}
			finally
			{
				children.EndUpdate();
			}
		}
		#endregion

		#region IsCategorized
		/// <summary>
		/// Дочерние элементы группируются по категориям.
		/// </summary>
		public virtual bool IsCategorized
		{
			get { return _isCategorized; }
			set
			{
				if (_isCategorized == value)
				{
					return;
				}

				_isCategorized = value;
				IsCategorizedChanged?.Invoke(this, EventArgs.Empty);
				InvokePropertyChanged("IsCategorized");
			}
		}

		[field: NonSerialized]
		public event EventHandler IsCategorizedChanged;
		#endregion

		#region IsSorted
		/// <summary>
		/// Дочерние элементы сортируются.
		/// </summary>
		public virtual bool IsSorted
		{
			get { return _isSorted; }
			set
			{
				if (_isSorted == value)
				{
					return;
				}

				_isSorted = value;
				InvokePropertyChanged("IsSorted");
			}
		}
		#endregion

		#region Copy
		/// <summary>
		/// Создаёт копию элемента вместе с копиями дочерних элементов.
		/// </summary>
		public override IItem Copy()
		{
			return Copy(true);
		}

		/// <summary>
		/// Создаёт копию элемента; дочерние элементы копируются, если задано.
		/// </summary>
		public virtual IItemComposite Copy(bool copyChildren)
		{
			var composite = (ItemComposite)base.Copy();
			composite._isCategorized = _isCategorized;
			composite._isSorted = _isSorted;

			if (copyChildren)
			{
				foreach (var child in Children)
				{
					composite.Children.Add(child.Copy());
				}
			}

			return composite;
		}
		#endregion
	}
}
