/*
 * Base node for the tree. It holds name, text, category, tab, description and text color, and most
 * setters raise PropertyChanged. Visibility combines a stored flag with filters for the current
 * CAD platform and application type. The parent link lives in _Parent, which the owning
 * ItemCollectionBase writes when it adds or removes the item. The Parent setter therefore works
 * only by moving the item between Children collections. The type also walks up the tree to find
 * ancestors and the root, and copies items through an overridable CreateItem.
 */
using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Studio.Utils;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// Базовый класс для элементов дерева
	/// </summary>
	[Serializable]
	[ItemSerializable(Name = "Item")]
	public class Item : IItem, ICategoryProvider, System.ComponentModel.INotifyPropertyChanged, ICategoryUtilsProvider
	{
		/// <summary>
		/// Written directly by ItemCollectionBase Add, Insert and Remove; the Parent setter relies
		/// on that instead of assigning the field after an add.
		/// </summary>
		internal IItemComposite _Parent;

        protected string _name;
		private string _text = string.Empty;
		private ApplicationTypeEnum[] _application;
		private ApplicationTypeEnum[] _exceptApplication;

		protected string _category = string.Empty;
		protected string tab = string.Empty;
		/// <summary>
		/// All by default, so a new item passes the platform filter in IsPlatformVisible.
		/// </summary>
		private CadPlatform _cadPlatform = CadPlatform.All;
		protected string description = string.Empty;
		protected CwColor _textColor = CwColor.None;

		private bool _isVisible = true;
        /// <summary>
        /// Nullable so the check box can also hold a third, null state.
        /// </summary>
        private bool? _isChecked = false;

        #region Конструкторы
        public Item()
		{}

		/// <summary>
		/// Конструктор для создания копии
		/// </summary>
		/// <param name="item">Объект-источник</param>
		public Item(Item item) : this()
		{
			if (item == null)
			{
				throw new ArgumentNullException();
			}

			_name = item._name;
			_category = item._category;
			description = item.description;
			_text = item._text;
			_textColor = item._textColor;
		}
		#endregion

		#region Параметры
		/// <summary>
		/// An item is shown only if its own flag is set and both the application and platform
		/// filters pass. The setter stores the flag and raises no notification.
		/// </summary>
		public virtual bool IsVisible
		{
			get { return _isVisible && IsApplicationVisible && IsPlatformVisible; }
			set { _isVisible = value; }
		}

	    /// <summary>
	    /// True when every bit of the current platform value is also set in this item's mask. With
	    /// current value B and mask A|B, (A|B)&amp;B equals B, so the item is visible. With mask A
	    /// alone the result lacks B, so the item is hidden.
	    /// </summary>
	    protected bool IsPlatformVisible => (CwPlatform.CadPlatform & CadPlatform) == CwPlatform.CadPlatform;

        /// <summary>
        /// A null Application array means no allow-list. A non-null array must contain the current
        /// application type, so an empty array always hides the item. A match in ExceptApplication
        /// then hides the item even if Application allowed it.
        /// </summary>
        public bool IsApplicationVisible
        {
            get
            {
                if (Application != null)
                {
                    var result = false;
                    foreach (var a in Application)
                    {
                        if (a == ApplicationInformation.ApplicationType)
                        {
                            result = true;
                            break;
                        }
                    }
                    if (!result)
                    {
                        return false;
                    }
                }
                if (ExceptApplication != null)
                {
                    foreach (var a in ExceptApplication)
                    {
                        if (a == ApplicationInformation.ApplicationType)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

		public virtual int Version { get { return 1; } }

		/// <summary>
		/// Setting the same reference does nothing. Otherwise the item is first removed from the
		/// old parent's Children, then added to the new parent's Children, which sets _Parent, so
		/// it never sits in two collections at once. For null, _Parent is also cleared here.
		/// </summary>
		public IItemComposite Parent
		{
			get { return _Parent; }
			set
			{
                if (ReferenceEquals(_Parent, value))
				{
					return;
				}
			    var oldParent = _Parent;
			    oldParent?.Children.Remove(this);

                if (value != null)
                {
                    value.Children.Add(this);
                    return;
                }
                _Parent = null;
			}
		}

		/// <summary>
		/// Starts from the parent, not from the item itself, and returns the nearest ancestor of
		/// type T. The out value is default when the search reaches the root.
		/// </summary>
		public bool TryGetParent<T>(out T parent) where T : IItem
		{
			for (var itemC = Parent; itemC != null; itemC = itemC.Parent)
			{
				if (itemC is T)
				{
					var par = (T)itemC;
					parent = par;
					return true;
				}
			}
			parent = default(T);
			return false;
		}
        #endregion

        #region Методы
        #region Copy
		/// <summary>
		/// Создаёт копию элемента
		/// </summary>
		public virtual IItem Copy()
		{
			var item = CreateItem() as Item;

			item.Name = Name;
			item.Text = Text;
			item.Category = Category;
			item.Description = Description;

			item.CadPlatform = CadPlatform;
			item.Application = Application;
			item.ExceptApplication = ExceptApplication;

			item._isVisible = _isVisible;

			return (item);
		}

		/// <summary>
		/// Создаёт экземпляр класса копируемого объекта.
		/// Предполагается переопределение для возходящих классов.
		/// </summary>
		/// <returns>Новый объкт копии элемента-источника</returns>
		protected virtual IItem CreateItem()
		{
			return Activator.CreateInstance(GetType()) as IItem;
		}
        #endregion

        #region GetMenuItems
        public virtual List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
        {
            return new List<ContextMenuCommandItem>();
        }

		/// <summary>
		/// Joins Text from the root down with backslashes. For a root "A", child "B" and grandchild
		/// "C", the grandchild gives "A\B\C".
		/// </summary>
		public string FullPathText
		{
			get { return Parent == null ? Text : Parent.FullPathText + "\\" + Text; }
		}

        public virtual IEnumerable<ContextMenuCommandItem> GetMenuItems(bool isReadOnly,
            List<IItem> selectedObjects)
        {
            return new List<ContextMenuCommandItem>();
        }
        #endregion
		#endregion

		#region Name
        [ItemPropertySerializable]
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // The equality check stops a PropertyChanged event when the name is set to its
                // current value; Text and Category use the same guard.
                if (_name == value)
                {
                    return;
                }

                _name = value;
                OnNameChanged();
            }
        }

        protected virtual void OnNameChanged()
        {
            InvokePropertyChanged("Name");
        }
		#endregion

		#region Text
        [ItemPropertySerializable]
        public virtual string Text
        {
            get => _text;
	        set
            {
                if (_text == value)
                {
                    return;
                }

                _text = value;
                OnTextChanged();
            }
        }

        protected virtual void OnTextChanged()
        {
            InvokePropertyChanged("Text");
        }
		#endregion

		#region Category
		/// <summary> 
        /// Название группы (владельца) узла.
        /// </summary>
        [ItemPropertySerializable]
        public virtual string Category
        {
            get { return _category; }
            set
            {
                if (_category == value)
                {
                    return;
                }

                _category = value;
                OnCategoryChanged();
            }
        }

        /// <summary>
        /// Raises both the generic PropertyChanged and the dedicated CategoryChanged event.
        /// </summary>
        protected virtual void OnCategoryChanged()
        {
            InvokePropertyChanged("Category");
            CategoryChanged?.Invoke(this, EventArgs.Empty);
        }

		/// <summary>
		/// Сообщает, изменилась ли категория
		/// </summary>
		[field: NonSerialized]
		public event EventHandler CategoryChanged;
		#endregion

		#region Tab
        /// <summary>
        /// Название закладки
        /// </summary>
        [ItemPropertySerializable]
        public virtual string Tab
        {
            // Unlike the other text properties, this setter raises no change notification.
            get { return tab; }
            set
            {
                if (tab == value)
                {
                    return;
                }

                tab = value;
            }
        }
		#endregion

		#region CadPlatform
		public CadPlatform CadPlatform
		{
			get { return _cadPlatform; }
			set { _cadPlatform = value; }
		}
		#endregion

		#region Application
		public ApplicationTypeEnum[] Application
		{
			get { return _application; }
			set { _application = value; }
		}
		#endregion

		#region ExceptApplication
		public ApplicationTypeEnum[] ExceptApplication
		{
			get { return _exceptApplication; }
			set { _exceptApplication = value; }
		}
		#endregion

		#region Description
		/// <summary>
		/// Has no equality check, so every assignment raises PropertyChanged, even for an unchanged
		/// value.
		/// </summary>
		[ItemPropertySerializable]
		public virtual string Description
		{
			get { return description; }
			set
			{
				description = value;
				OnDescriptionChanged();
			}
		}

		protected virtual void OnDescriptionChanged()
		{
			InvokePropertyChanged("Description");
		}
		#endregion

		#region Images
		public virtual IEnumerable<Enum> Images => new List<Enum>();

        protected virtual void OnImagesChanged()
        {
            InvokePropertyChanged("Images");
        }
		#endregion

		#region TextColor
		/// <summary>
		/// A stored None reads back as the system control-text color, while the field keeps None,
		/// so a copy made by the copy constructor also follows the system color.
		/// </summary>
		public virtual CwColor TextColor
		{
			get
			{
				if (_textColor == CwColor.None)
				{
					return CwSystemColors.ControlTextBrushColor;
				}
				return _textColor;
			}
			set
			{
				_textColor = value;
				OnTextColorChanged();
			}
		}

		protected virtual void OnTextColorChanged()
		{
			InvokePropertyChanged("TextColor");
		}
		#endregion

		#region OnFree
		/// <summary>
		/// Здесь необходимо УДАЛИТЬ из памяти все объекты, созданные в методах GetMenuItems.
		/// </summary>
		public virtual void OnFree()
		{ }
		#endregion

		#region CheckBox
		/// <summary>
		/// Узел (документ, деталь) отображается с чекбоксом
		/// </summary>
		public virtual bool IsCheckable { get { return false; } }

		public virtual bool IsCategoryCheckable { get { return false; } }

        /// <summary>
        /// Each assignment raises CheckedChanged, even for the same value, but never
        /// PropertyChanged.
        /// </summary>
        public virtual bool? IsChecked
        {
        	get => _isChecked;
	        set
            {
                _isChecked = value;
                OnCheckedChanged();
            }
        }

        public event EventHandler CheckedChanged;

        protected virtual void OnCheckedChanged()
        {
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
		#endregion

        #region MainParent
        /// <summary>
        /// Recurses up to the node that has no parent. That root must itself be an IItemComposite,
        /// or the guard throws.
        /// </summary>
        public virtual IItemComposite MainParent
        {
            get
            {
                if (Parent == null)
                {
                    Guard.ThrowIf.Argument.IsNull(this as IItemComposite, "itemComposite");
                    return this as IItemComposite;
                }

                return Parent.MainParent;
            }
        }
        #endregion

        #region GetParent
        public T GetParent<T>()
        {
            return GetParent<T>(this);
        }

        /// <summary>
        /// Получает родительский объект требуемого типа
        /// </summary>
        /// <typeparam name="T">Тип родительского объекта, который необходимо получить</typeparam>
        /// <param name="item">Объект, родительский объект которого необходимо получить</param>
        /// <returns>По умолчанию, <value>null</value>, если родительского объекта заданного типа не существует</returns>
        public T GetParent<T>(IItem item)
        {
	        if (item.Parent == null || item.Parent is T)
                return (T)item.Parent;

            return GetParent<T>(item.Parent);
        }     
		#endregion

		/// <summary>
		/// Explicit implementation so category utilities can raise the same notifications as a
		/// Category assignment without making OnCategoryChanged public.
		/// </summary>
		void ICategoryUtilsProvider.OnCategoryChanged()
		{
			OnCategoryChanged();
		}

		#region PropertyChanged
		/// <summary>
		/// Marked NonSerialized so subscribers are not serialized together with the item.
		/// </summary>
		[field: NonSerialized]
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		public void InvokePropertyChanged(string propName)
		{
			PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
		}
		#endregion

		#region ItemChanged
		/// <summary>
		/// Событие, возникающее при изменении объекта.
		/// </summary>
		public event EventHandler ItemChanged;
		virtual protected void OnItemChanged()
		{
			ItemChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion
    }
}
