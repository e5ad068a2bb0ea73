/*
 * Models one feeder inside a kit, with its type, its phase count, and child items that hold
 * equipment. Equipment is stored as child gadgets (DbObjectProvider) that point at database
 * records by DbId, and nested feeder items can be added as children too. Text, RectTitle and the
 * images are all computed from feeder type, phase count and the power gadgets, so every setter
 * that changes them raises property change notifications. The rect property grid shows the gadgets
 * through RectChildren and reorders Children through the drag-and-drop methods.
 * DbElFiderKitItemRectMenu adds an "add equipment" button whose click calls AddFiderFilling, which
 * selects a database object and attaches a matching gadget.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prisarix.Platform;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbMaterialSets;
using Prisarix.Data;
using Prisarix.Studio;
using Prisarix.Kit;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.RectPropertyControl;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Studio.Utils;
using Prisarix.Utils;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl.FiderGadgets;
using Prisarix.ObjectLib.ESN.Db.PanelBoard;
using Guard;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN.Db.DbImpl
{
	[ItemSerializable]
	[StructureComposePropertyCustomControl(typeof(Prisarix.Controls.UI.RectPropertyControl.RectPropertyControl))]
	[RectPropertyGridMenuProvider(typeof(DbElFiderKitItemRectMenu))]
	public sealed class DbElFiderKitItem : DbKitItem, IRectPropertyItem
	{
		#region Вставка компонентов в список фидеров
		/// <summary>
		/// In read-only mode the list comes back empty. Otherwise it holds three entries in this
		/// order: add feeder, copy and remove.
		/// </summary>
		public override List<ContextMenuCommandItem> GetMenuItems(bool isReadOnly)
		{
			List<ContextMenuCommandItem> reslt = new List<ContextMenuCommandItem>();

			if (!isReadOnly)
			{
				var menuItem = new ContextMenuCommandItem("_addFider", WireCommonLocalizationDictionary.ДобавитьФидер, Prisarix.Platform.Images.NewFile, AddFiderClick);
				reslt.Add(menuItem);

				AddCopyMenuItem(false, reslt, PlatformLocalizationDictionary.Скопировать);
				AddRemoveMenuItem(false, reslt, PlatformLocalizationDictionary.Удалить);
			}

			return reslt;
		}

		private void AddFiderClick(MenuItemClickEventArgs eventArgs)
		{
			AddNewFiderKitItem();
		}

		/// <summary>
		/// The new child has the field defaults, OUTPUT_FIDER and THREE phases, and is appended at
		/// the end of Children.
		/// </summary>
		private DbElFiderKitItem AddNewFiderKitItem()
		{
			var subControlItem = new DbElFiderKitItem();
			this.Children.Add(subControlItem);
			return subControlItem;
		}

		/// <summary>
		/// Copies type and phase count from dbElFider, then adds one gadget for each piece of
		/// equipment that is present and has a positive DbId. They are added in this order:
		/// automat, fuse, knife switch, starter, UZO, frequency transformer. A null entry or a DbId
		/// of zero or below adds nothing.
		/// </summary>
		public DbElFiderKitItem AddNewFiderKitItem(DbElFider dbElFider)
		{
			var newKitElFider = AddNewFiderKitItem();

			newKitElFider.FiderType = dbElFider.FiderType;
			newKitElFider.PoleCount = dbElFider.PoleCount;

			var editedAutomat = dbElFider.SafeAutomat;
			if (editedAutomat != null && editedAutomat.DbId > 0)
			{
				newKitElFider.AddAutomat(dbElFider.SafeAutomat.DbId);
			}
			var editedSafeFuse = dbElFider.SafeFuse;
			if (editedSafeFuse != null && editedSafeFuse.DbId > 0)
			{
				newKitElFider.AddSafeFuse(dbElFider.SafeFuse.DbId);
			}
			var editedKnifeSwitch = dbElFider.KnifeSwitch;
			if (editedKnifeSwitch != null && editedKnifeSwitch.DbId > 0)
			{
				newKitElFider.AddKnifeSwitch(dbElFider.KnifeSwitch.DbId);
			}
			var editedStarter = dbElFider.Starter;
			if (editedStarter != null && editedStarter.DbId > 0)
			{
				newKitElFider.AddStarter(dbElFider.Starter.DbId);
			}
			var editedUzo = dbElFider.Uzo;
			if (editedUzo != null && editedUzo.DbId > 0)
			{
				newKitElFider.AddUzo(dbElFider.Uzo.DbId);
			}
			var editedFreqTransformer = dbElFider.FrequenceTransformer;
			if (editedFreqTransformer != null && editedFreqTransformer.DbId > 0)
			{
				newKitElFider.AddFrequenceTransformer(dbElFider.FrequenceTransformer.DbId);
			}
			return newKitElFider;
		}

		/// <summary>
		/// Child feeder items are found by type through GetChildren, so the list is rebuilt on
		/// every read.
		/// </summary>
		public List<DbElFiderKitItem> FiderList
		{
			get
			{
				return GetChildren<DbElFiderKitItem>();
			}
		}
		#endregion

		#region Реализация свойств Текст, Изобр.

		[PropertyOrder(100)]
		[Property(Name = "Name", Description = ElsLocalizationDictionary.ИмяФидера, Text = PlatformLocalizationDictionary.Имя, Category = ElsLocalizationDictionary.СвойстваФидера, ReadOnly = true, Visible = false)]
		[DatabaseSerializable]
		public override string Text
		{
			// Builds a prefix from the type, then the localized phase text, then ContentName. For
			// example, INPUT_FIDER with THREE phases and one automat named "A" gives "[ IN: ",
			// then the _3Ф_ text, then "A". Enum values without a case add nothing to the label.
			get
			{
				StringBuilder str = new StringBuilder();

				switch (FiderType)
				{
					case DbFider.FiderTypeEnum.INPUT_FIDER:
						str.Append("[ IN: ");
						break;
					case DbFider.FiderTypeEnum.OUTPUT_FIDER:
						str.Append("[OUT: ");
						break;
					case DbFider.FiderTypeEnum.SECTION_FIDER:
						str.Append("[SEC: ");
						break;
				}

				switch (PoleCount)
				{
					case DbFider.PhaseCountEnum.ONE:
						str.Append(ElsLocalizationDictionary._1Ф_.GetLocalizedString());
						break;
					case DbFider.PhaseCountEnum.THREE:
						str.Append(ElsLocalizationDictionary._3Ф_.GetLocalizedString());
						break;
				}

				return str + ContentName;
			}
			// Text is derived from other properties, so the assigned value is discarded.
			set
			{
			}
		}

		/// <summary>
		/// Raises change events for every display property that depends on type, phase count or
		/// child gadgets, so bound views read the values again.
		/// </summary>
		internal void RefreshContentName()
		{
			InvokePropertyChanged("Text");
			InvokePropertyChanged("Image");
			InvokePropertyChanged("Images");
			InvokePropertyChanged("RectTitle");
			InvokePropertyChanged("RectImage");
		}

		/// <summary>
		/// Only POWER gadgets appear in the label. IsSubclassOf is false for the type itself, so
		/// only types derived from DbElControlMeasureDevice are excluded.
		/// </summary>
		static bool ShowGadgetInContentName(DbObjectProvider fiderGadget)
		{
			if (fiderGadget.FiderGadgetType != ElFiderGadgetType.POWER)
				return false;
			if (fiderGadget.GetType().IsSubclassOf(typeof(DbElControlMeasureDevice)))
				return false;
			return true;
		}

		/// <summary>
		/// Joins the non-empty content names of the visible gadgets with " + ", in Children order.
		/// For example, names "X", "" and "Y" give "X + Y". If nothing qualifies, it returns the
		/// localized WithoutEquipment text instead of an empty string.
		/// </summary>
		private string ContentName
		{
			get
			{
				StringBuilder sb = new StringBuilder(string.Empty);
				foreach (DbObjectProvider fiderGadget in GetChildren<DbObjectProvider>())
				{
					if (ShowGadgetInContentName(fiderGadget))
					{
						string str = fiderGadget.GetContentName();
						if (!string.IsNullOrEmpty(str))
						{
							if (sb.ToString() != string.Empty)
							{
								sb.Append(" + ");
							}
							sb.Append(str);
						}
					}
				}

				if (string.IsNullOrEmpty(sb.ToString()))
				{
					return LocalizationManager.Localize(ElsLocalizationDictionary.WithoutEquipment);
				}

				return sb.ToString();
			}
		}

		private DbFider.FiderTypeEnum _fiderType = DbFider.FiderTypeEnum.OUTPUT_FIDER;
		[PropertyOrder(110)]
		[DatabaseSerializable]
		[Property(Text = WireCommonLocalizationDictionary.ТипФидера, Category = ElsLocalizationDictionary.СвойстваФидера)]
		public DbFider.FiderTypeEnum FiderType
		{
			get { return _fiderType; }
			// The setter does not compare with the old value, so assigning the same type still
			// raises every notification.
			set
			{
				_fiderType = value;
				RefreshContentName();
				OnTextChanged();
			}
		}

		private DbFider.PhaseCountEnum _phaseCount = DbFider.PhaseCountEnum.THREE;
		[PropertyOrder(190)]
		[DatabaseSerializable]
		[Property(Text = WireCommonLocalizationDictionary.КоличествоФаз, Name = "PoleCount", Category = ElsLocalizationDictionary.СвойстваФидера)]
		public DbFider.PhaseCountEnum PoleCount
		{
			get { return _phaseCount; }
			set
			{
				_phaseCount = value;
				RefreshContentName();
				OnTextChanged();
			}
		}

		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Obsolete]
		public DbElAutomat SafeAutomat { get; set; }

		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Obsolete]
		public DbElSafeDevice SafeFuse { get; set; }

		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Obsolete]
		public DbElKnifeSwitch KnifeSwitch { get; set; }
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Obsolete]
		public DbElStarter Starter { get; set; }
		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Obsolete]
		public DbElUzo Uzo { get; set; }

		[DatabaseSerializable(PropertyType = DbSerializablePropertyType.DbObject)]
		[Obsolete]
		public DbElFrequenceTransformer FrequenceTransformer { get; set; }

		/// <summary>
		/// Stored in _fiderFillingEnum. Unlike FiderType, its setter only calls OnTextChanged.
		/// </summary>
		[DatabaseSerializable]
		[Obsolete]
		public ElFiderFillingEnum FiderFilling
		{
			get
			{
				return _fiderFillingEnum;
			}
			set
			{
				_fiderFillingEnum = value;
				OnTextChanged();
			}
		}

		/// <summary>
		/// Holds a single entry, so the tree icon follows the feeder type just as the grid icon
		/// does.
		/// </summary>
		public override IEnumerable<Enum> Images
		{
			get
			{
				return new List<Enum>() { RectImage };
			}
		}

		#endregion

		#region Работа с фидерами

		/// <summary>
		/// The gadget is created through its parameterless constructor. If the result is not a
		/// DbObjectProvider, nothing is added. DbId is assigned after the child is attached. Unlike
		/// AddDbFiderFillingFromDb, this does not call Initialize or raise any notification.
		/// </summary>
		internal void AddFiderGadget(Type gadgetType, int dbId)
		{
			var gadget = Activator.CreateInstance(gadgetType) as DbObjectProvider;
			if (gadget != null)
			{
				Children.Add(gadget);
				gadget.DbId = dbId;
			}
		}

		internal void AddAutomat(int dbId)
		{
			AddFiderGadget(typeof(DbElAutomatGadget), dbId);
		}

		internal void AddSafeFuse(int dbId)
		{
			AddFiderGadget(typeof(DbElSafeDeviceGadget), dbId);
		}

		internal void AddUzo(int dbId)
		{
			AddFiderGadget(typeof(DbElUzoGadget), dbId);
		}

		internal void AddStarter(int dbId)
		{
			AddFiderGadget(typeof(DbElStarterGadget), dbId);
		}

		internal void AddKnifeSwitch(int dbId)
		{
			AddFiderGadget(typeof(DbElKnifeSwitchGadget), dbId);
		}

		internal void AddFrequenceTransformer(int dbId)
		{
			AddFiderGadget(typeof(DbElFreqTransformerGadget), dbId);
		}

		#endregion

		#region Реализация IRectPropertyItem

		/// <summary>
		/// The feeder item itself is the object the grid edits.
		/// </summary>
		public object RectPropertyObject
		{
			get { return this; }
		}

		/// <summary>
		/// Builds a new list on each read and sorts it by the integer value of FiderGadgetType,
		/// breaking ties by position in Children. For example, if an automat and a UZO share a type
		/// value lower than a counter's, Children [counter, automat, UZO] shows as automat, UZO,
		/// counter.
		/// </summary>
		public IList<IRectPropertyItem> RectChildren
		{
			get
			{
				List<IRectPropertyItem> result = new List<IRectPropertyItem>();

				result.AddRange(GetChildren<DbObjectProvider>());

				CollectionUtills.InsertionSort(result, (obj1, obj2) =>
				{
					if (obj1 is DbObjectProvider kitItem1 && obj2 is DbObjectProvider kitItem2)
					{
						int compareResult = ((int)kitItem1.FiderGadgetType).CompareTo((int)kitItem2.FiderGadgetType);
						if (compareResult == 0)
						{
							compareResult = Children.IndexOf(kitItem1).CompareTo(Children.IndexOf(kitItem2));
						}
						return compareResult;
					}
					// Every element comes from GetChildren<DbObjectProvider>, so this fallback
					// only matters if the list ever holds other items.
					return 0;
				});
				return result;
			}
		}

		#region Images
		/// <summary>
		/// Types not listed fall back to the same Group image as output feeders.
		/// </summary>
		public Enum RectImage
		{
			get
			{
				switch (FiderType)
				{
					case DbFider.FiderTypeEnum.INPUT_FIDER:
						return ElectricaImages.SafeDevice;
					case DbFider.FiderTypeEnum.OUTPUT_FIDER:
						return ElectricaImages.Group;
					case DbFider.FiderTypeEnum.SECTION_FIDER:
						return ElectricaImages.Section;
					default:
						return ElectricaImages.Group;
				}
			}
		}

		#endregion

		public string RectTitle
		{
			get { return Text; }
		}

		public IImageSource ObjectImage
		{
			get { return null; }
		}

		private bool _isPropPageOpened;
		/// <summary>
		/// Setting this always raises IsPropPageOpened, even when the value is unchanged.
		/// </summary>
		public bool IsPropPageOpened
		{
			get
			{
				return _isPropPageOpened;
			}
			set
			{
				_isPropPageOpened = value;
				InvokePropertyChanged("IsPropPageOpened");
			}
		}

		private bool _isChildrenExpanded;
		/// <summary>
		/// Раскрыт ли узел в данный момент (при раскрытом узле то же самое должно быть сделано в гриде свойств) 12-07-2012
		/// </summary>
		public bool IsChildrenExpanded
		{
			get
			{
				return _isChildrenExpanded;
			}
			set
			{
				_isChildrenExpanded = value;
				InvokePropertyChanged(nameof(IsChildrenExpanded));
			}
		}

		/// <summary>
		/// Indices are positions in Children, not in the sorted RectChildren. Removing first shifts
		/// later items down by one, so a drop coming from earlier in the list uses
		/// currentChildIndex - 1. For example, [A,B,C,D] with A dropped before C becomes [B,A,C,D].
		/// Dropping D before B gives [A,D,B,C]. An item that is not found gives index -1, and
		/// RemoveAt throws.
		/// </summary>
		public void InsertChildBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
		{
			int dropChildIndex = Children.IndexOf(dropChild as IItem);
			int currentChildIndex = Children.IndexOf(currentChild as IItem);

			Children.RemoveAt(dropChildIndex);

			if (dropChildIndex > currentChildIndex)
			{
				Children.Insert(currentChildIndex, dropChild as IItem);
			}
			else
			{
				Children.Insert(currentChildIndex - 1, dropChild as IItem);
			}

			InvokePropertyChanged(nameof(RectChildren));
		}

		/// <summary>
		/// The same removal shift applies here. For example, [A,B,C,D] with A dropped after C
		/// becomes [B,C,A,D]. Dropping D after A gives [A,D,B,C].
		/// </summary>
		public void InsertChildAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
		{
			int dropChildIndex = Children.IndexOf(dropChild as IItem);
			int currentChildIndex = Children.IndexOf(currentChild as IItem);

			Children.RemoveAt(dropChildIndex);

			if (dropChildIndex > currentChildIndex)
			{
				Children.Insert(currentChildIndex + 1, dropChild as IItem);
			}
			else
			{
				Children.Insert(currentChildIndex, dropChild as IItem);
			}

			InvokePropertyChanged(nameof(RectChildren));
		}

		/// <summary>
		/// Refuses a drop onto the item itself and a drop of the item directly before current,
		/// since either would leave the order unchanged. For example, drop index 1 with current
		/// index 2 returns false.
		/// </summary>
		public bool CanDropBefore(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
		{
			int dropChildIndex = Children.IndexOf(dropChild as IItem);
			int currentChildIndex = Children.IndexOf(currentChild as IItem);
			if (dropChildIndex != currentChildIndex && currentChildIndex - dropChildIndex != 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Refuses a drop onto the item itself and a drop of the item directly after current. For
		/// example, drop index 3 with current index 2 returns false.
		/// </summary>
		public bool CanDropAfter(IRectPropertyItem dropChild, IRectPropertyItem currentChild)
		{
			int dropChildIndex = Children.IndexOf(dropChild as IItem);
			int currentChildIndex = Children.IndexOf(currentChild as IItem);
			if (dropChildIndex != currentChildIndex && dropChildIndex - currentChildIndex != 1)
			{
				return true;
			}
			return false;
		}

		#endregion

		#region

		private ElFiderFillingEnum _fiderFillingEnum;

		/// <summary>
		/// These tables are offered when the user picks equipment. Each one has an entry in
		/// GadgetTypesCorrespondence.
		/// </summary>
		public static readonly List<Type> FillingTypes = new List<Type>()
		{
			typeof (DbElAutomat),
			typeof (DbElSafeDevice),
			typeof (DbElUzo),
			typeof (DbElStarter),
			typeof (DbElKnifeSwitch),
			typeof (DbElUzdp),
			typeof (DbElFrequenceTransformer),

			typeof (DbElCurrentTransformer),
			typeof (DbElVoltmeter),
			typeof (DbElAmperemeter),
			typeof (DbElCounter),
			typeof (DbElControlDevice),

			typeof (DbElResistReactor),
			typeof (DbElOvervoltageSuppressor),
		};

		/// <summary>
		/// Keys are compared by exact runtime type, so a selected object of a derived type finds no
		/// gadget.
		/// </summary>
		private static readonly Dictionary<Type, Type> GadgetTypesCorrespondence = new Dictionary<Type, Type>()
		{
			{typeof (DbElAutomat), typeof (DbElAutomatGadget)},
			{typeof (DbElCurrentTransformer), typeof (DbElCurrentTransformerGadget)},
			{typeof (DbElSafeDevice), typeof (DbElSafeDeviceGadget)},
			{typeof (DbElUzo), typeof (DbElUzoGadget)},
			{typeof (DbElStarter), typeof (DbElStarterGadget)},
			{typeof (DbElKnifeSwitch), typeof (DbElKnifeSwitchGadget)},
			{typeof (DbElUzdp), typeof (DbElUzdpGadget)},

			{typeof (DbElControlDevice), typeof (DbElControlDeviceGadget)},
			{typeof (DbElResistReactor), typeof (DbElReactorGadget)},
			{typeof (DbElAmperemeter), typeof (DbElAmperemeterGadget)},
			{typeof (DbElCounter), typeof (DbElCounterGadget)},
			{typeof (DbElVoltmeter), typeof (DbElVoltmeterGadget)},
			{typeof (DbElFrequenceTransformer), typeof (DbElFreqTransformerGadget)},
			{typeof (DbElOvervoltageSuppressor), typeof (DbElOvervoltageSuppressorGadget)}
		};

		public static readonly List<Type> UtilityTypes = new List<Type>()
		{
			typeof (DbCaeMaterialUtility),
			typeof (DbCaeMaterialUtilitySet),
			typeof (DbElFiderUtilities),
		};

		/// <summary>
		/// The selection always attaches the gadget to this feeder, and both grid properties are
		/// refreshed afterwards.
		/// </summary>
		internal void AddFiderFilling()
		{
			AddDbFiderFillingFromDb(this);

			InvokePropertyChanged(nameof(RectTitle));
			InvokePropertyChanged(nameof(RectChildren));
		}

		/// <summary>
		/// The item is removed from Children only. Text, RectTitle and RectChildren are notified so
		/// the grid and the label drop the item.
		/// </summary>
		internal void RemoveFiderFilling(DbKitItem dbKitItem)
		{
			Children.Remove(dbKitItem);

			InvokePropertyChanged(nameof(Text));
			InvokePropertyChanged(nameof(RectTitle));
			InvokePropertyChanged(nameof(RectChildren));
		}

		/// <summary>
		/// Asks the database proxy for one object from any of the FillingTypes tables, maps its
		/// type to a gadget type, and attaches a new gadget to fider. Each step that fails returns
		/// without any change: an empty list, no selection, a non-IDbObject result, an unmapped
		/// type, or a type that is not a provider. The gadget gets its DbId before Initialize runs.
		/// IsPropPageOpened is set so the new gadget's page shows open. Kit.OnStructureChanged runs
		/// only when the feeder belongs to a kit.
		/// </summary>
		private void AddDbFiderFillingFromDb(DbKitItem fider)
		{
			List<Type> allTypes = FillingTypes;
			if (allTypes.Count == 0)
				return;

			if (!CwPlatform.ResolveNotNull<CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent>().TrySelectDbObjectFromTables(allTypes, null, DataSource, out object selectedValue))
				return;

			if (!(selectedValue is IDbObject dbObject))
				return;

			Type gadgetType;
			if (!GadgetTypesCorrespondence.TryGetValue(dbObject.GetType(), out gadgetType))
				return;

			Guard.ThrowIf.Variable.IsNull(gadgetType, nameof(gadgetType));

			if (!(Activator.CreateInstance(gadgetType) is DbObjectProvider newFiderGadget))
				return;

			fider.Children.Add(newFiderGadget);
			newFiderGadget.DbId = dbObject.DbId;
			newFiderGadget.IsPropPageOpened = true;
			newFiderGadget.Initialize();

			fider.Kit?.OnStructureChanged();
		}

		#endregion
	}

	/// <summary>
	/// Supplies the grid toolbar for feeder items. The single button carries the selected object,
	/// and its click handler reads it back from the event argument.
	/// </summary>
	public sealed class DbElFiderKitItemRectMenu : IRectPropertyGridMenuProvider
	{
		public List<RectPropertyGridButtonCommandItem> GetToolStripItems(object selectedObject)
		{
			var reslt = new List<RectPropertyGridButtonCommandItem>();
			var addFillingItem = new RectPropertyGridButtonCommandItem()
			{
				Image = Images.NewFile,
				Text = ElsLocalizationDictionary.ДобавитьОборудование.GetLocalizedString(),
				ToolTip = ElsLocalizationDictionary.ДобавитьОборудование.GetLocalizedString(),
				SelectedObject = selectedObject
			};
			addFillingItem.Click += AddFillingClick;
			reslt.Add(addFillingItem);

			return reslt;
		}

		/// <summary>
		/// A selected object that is not a DbElFiderKitItem is ignored.
		/// </summary>
		private void AddFillingClick(object sender, RectPropertyGridButtonEventArg e)
		{
			if (e.SelectedObject is DbElFiderKitItem fider)
			{
				fider.AddFiderFilling();
			}
		}
	}
}
