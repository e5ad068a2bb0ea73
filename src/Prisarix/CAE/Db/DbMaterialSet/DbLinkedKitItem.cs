using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.Platform.WeakEventManager;
using Prisarix.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;

namespace Prisarix.CAE.Db.DbMaterialSet
{
	/// <summary>
	/// <para type="description">База данных. База эл-в. Типовые узлы. Базовый класс.</para>
	/// </summary>
	/// <seealso cref="IDbObject"/>
	[ItemSerializable]
	public abstract class DbLinkedKitItem<TDbObject> : DbKitItem, IPropertyGridImageProvider, ICwWeakEventListener
		where TDbObject : class, IDbObject
	{
		/// <summary>
		/// <para type="description">Соответствующий объект в БД</para>
		/// </summary>
		protected IDataObject DataObj;

		/// <summary>
		/// <para type="description">Соответствующий объект в БД</para>
		/// </summary>
		private TDbObject _linkedDbObject;

		/// <summary>
		/// <para type="description">Соответствующий объект в БД</para>
		/// </summary>
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.Read)]
		[SubProperty(IsReadOnly = true)]
		public TDbObject LinkedDbObject
		{
			get => _linkedDbObject;
			set
			{
				// The order is fixed: the hook runs before, the old data object is dropped so
				// LoadDataObj reloads it, change notifications are raised, then the hook runs
				// after.
				BeforeSetLinkedObject();
				_linkedDbObject = value;
				DataObj = null;
				OnLinkedDataChanged();
				AfterSetLinkedObject();
			}
		}


		[DatabaseSerializable]
		public string ObjectTypeId { get; set; } = string.Empty;

		/// <summary>
		/// <para type="description">Идентификатор соответствующего объекта в БД</para>
		/// </summary>
		[Property(
			       Text = PlatformLocalizationDictionary.PropertyDbLinkedObject,
			       Category = PlatformLocalizationDictionary.PropertyCategoryCommonData,
			       HasResetMenuItem = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditorModal), typeof(UITypeEditor))]
		public virtual int DbId
		{
			// -1 means nothing is linked, which matches the empty-reference id used elsewhere.
			get => LinkedDbObject?.DbId ?? -1;
			set
			{
				// An id unknown to the database clears the link. The proxy component must be
				// registered, or this setter throws.
				var dataObject = CwPlatform.ResolveNotNull<IDatabaseProxyComponent>().GetDataObject(DbIdType, value);

				if (dataObject is not null)
				{
					LinkedDbObject = dataObject.Object as TDbObject;
				}
				else
				{
					LinkedDbObject = null;
				}
			}
		}

		public Type DbIdType
		{
			get
			{
				try
				{
					// An unknown ObjectTypeId or a missing data source gives null instead of an
					// exception, so DbId lookups then receive a null type.
					return DataSource
						  .DataTypedSources[ObjectTypeId]
						  .DataType
						  ?.Type;
				}
				catch
				{
					return null;
				}
			}
		}

		/// <summary>
		/// <para type="description">Метод загрузи объекта из БД</para>
		/// </summary>
		protected void LoadDataObj()
		{
			// A data object still attached to a parent is kept, so repeated change events do not
			// reload it.
			if (DataObj != null && DataObj.Parent != null)
			{
				return;
			}

			// Ids of zero or below mean no record, so the data object is cleared.
			if (DbId <= 0 || LinkedDbObject == null)
			{
				DataObj = null;
				return;
			}

			DataObj = LinkedDbObject.DataObject?.DataTypedSource?.GetDataObject(DbId);

			if (DataObj == null)
			{
				return;
			}

			// The listener is removed before it is added, so repeated loads never register this
			// item twice on the same data object.
			CwPropertyChangedEventManager.RemoveListener(DataObj, this, nameof(IDataObject.Text));
			CwPropertyChangedEventManager.AddListener(DataObj, this, nameof(IDataObject.Text));
		}

		/// <summary>
		/// <para type="description">Метод обработки изменения данных</para>
		/// </summary>
		/// <param name="managerType">
		/// <para type="description">Тип менеджера</para>
		/// </param>
		/// <param name="sender">
		/// <para type="description">Ссылка на отправителя</para>
		/// </param>
		/// <param name="e">
		/// <para type="description">Параметры</para>
		/// </param>
		/// <returns>
		/// <para type="description">Получилось ли обработать событие?</para>
		/// </returns>
		public virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			// Any watched change reloads the data and refreshes the text, title and image,
			// whatever the sender or event args.
			OnLinkedDataChanged();
			return true;
		}

		/// <summary>
		/// <para type="description">Метод обработки изменения данных</para>
		/// </summary>
		protected virtual void OnLinkedDataChanged()
		{
			LoadDataObj();
			InvokePropertyChanged(nameof(Text));
			InvokePropertyChanged(nameof(Prisarix.Platform.PlatformIfaces.IRectPropertyItem.RectTitle));
			InvokePropertyChanged(nameof(PropertyGridImage));
		}

		/// <summary>
		/// <para type="description">Метод обработки до установки объекта</para>
		/// </summary>
		protected virtual void BeforeSetLinkedObject()
		{
		}

		/// <summary>
		/// <para type="description">Метод обработки после установки объекта</para>
		/// </summary>
		protected virtual void AfterSetLinkedObject()
		{
		}

		/// <inheritdoc cref="IPropertyGridImageProvider.PropertyGridImage"/>
		public virtual IImageSource PropertyGridImage
		{
			// Null when the linked object is missing or supplies no image.
			get { return ((LinkedDbObject as IPropertyGridImageProvider))?.PropertyGridImage; }
		}

		/// <summary>
		/// <para type="description">Событие изменения PropertyGridImage</para>
		/// </summary>
		public event EventHandler PropertyGridImageChanged;

		/// <summary>
		/// <para type="description">Метод вызова события PropertyGridImageChanged</para>
		/// </summary>
		protected void OnPropertyGridImageChanged()
		{
			PropertyGridImageChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
