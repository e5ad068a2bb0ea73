/*
 * Catalog record for a panel. Its string and number properties reach the property grid and the
 * Evos product export through attributes. The constructor builds the panel's space from its own
 * space item plus a unit item that is given MountingTransformMatrix. Db3dView returns the detail
 * graphic when it has entities; otherwise it returns a default graphic built from SlotSize and
 * that matrix. Changing a front or back block file name clears the matching block name. The block
 * names on offer come from the static ShellPanelViewManager through ViewValuesConverter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Prisarix.Common.Guard;
using Prisarix.Controls.UI.PropertyPage.Editors;
using Prisarix.Data;
using Prisarix.Graphic;
using Prisarix.Graphic.Db;
using Prisarix.Graphic.Interfaces;
using Prisarix.Kit.ImageContainer;
using Prisarix.Kit.PropertyPage;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Studio;
using Prisarix.Studio.Reflection;
using Prisarix.Utils;
using Prisarix.Wpf.PropertyGrid;
using Prisarix.CAE.Model.BoM.Spec;
using static Prisarix.OS;
using IDataObject = Prisarix.Data.IDataObject;
using MultilineEditor = Prisarix.Wpf.PropertyGrid.Editors.MultilineEditor;
using Path = System.IO.Path;
using Prisarix.CAE.Db.Evos.Attributes;
using Prisarix.CAE.Db.Evos.Services.DbObjectExporters;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Db.Evos.EvosPropertySetters;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Manufacturer;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Dimensions;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog;
using Prisarix.CAE.Db.Evos.EvosPropertySetters.Catalog.Product;
using Prisarix;

namespace Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels
{
	[ItemSerializable]
	[EvosProduct(typeof(DbGraphicComponentEvosProductPublisher<DbScsPanel>))]
	public class DbScsPanel : Links.DbContactTrainProvider,
		IDbScsPanel,
		IPropertyGridImageProvider,
		IUrlProvider,
		IDbGraphicProvider,
		IObjectWithDimensions,
		IDbSpaceProvider
	{
		#region Data properties

		[PropertyOrder(102)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Description, Name = "Description", EditorType = typeof(MultilineEditor), MaxLength = 4096, Category = PlatformLocalizationDictionary.Main)]
		public virtual string DbDescription { get; set; } = string.Empty;

		[PropertyOrder(103)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.SpecDescription, Name = "SpecDescription", Category = PlatformLocalizationDictionary.Main)]
		[EvosProperty(typeof(EvosSpecificationDescriptionPropertySetter), false)]
		public virtual string DbSpecDescription { get; set; } = string.Empty;

		[PropertyOrder(500)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Classificator, Category = PlatformLocalizationDictionary.SpecData)]
		public virtual string DbClassificatorCode { get; set; } = string.Empty;

		[PropertyOrder(104)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.DbDocument, Name = "DbDocument", Category = PlatformLocalizationDictionary.Main)]
		[EvosProperty(typeof(EvosProductNormativeDocumentPropertySetter), false)]
		public virtual string DbDocument { get; set; } = string.Empty;

		[PropertyOrder(106)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Article, Category = PlatformLocalizationDictionary.Main)]
		[EvosProperty(typeof(EvosManufacturerArticlePropertySetter), true)]
		public virtual string Code { get; set; } = string.Empty;

		[PropertyOrder(108)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Supplier, Category = PlatformLocalizationDictionary.Main)]
		[EvosProperty(typeof(EvosManufacturerPropertySetter), true)]
		public virtual string Manufacturer { get; set; } = string.Empty;

		/// <summary>
		/// One default graphic generator per panel. Db3dView calls it only when DbGraphicRef has no
		/// entities.
		/// </summary>
		private readonly DbPanel19DefaultGraphic _defaultGraphic = new();

		/// <summary>
		/// Масса панели в кг.
		/// </summary>
		[PropertyOrder(280)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Mass, Category = PlatformLocalizationDictionary.Body)]
		[EvosProperty(typeof(EvosProductMassInKgPropertySetter), false)]
		public virtual string Mass { get; set; } = string.Empty;

		/// <summary>
		/// Backing field for SlotSize. It starts at 1, and the setter never lets it drop below 1.
		/// </summary>
		private int _slotSize = 1;


		#region Shell edit view

		[PropertyOrder(203)]
		[ResetValueMenuItem]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяБлокаУГОВидСпереди,
			Name = "BlockName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_,
			TypeConverter = typeof(ViewValuesConverter))]
		public virtual string BlockName { get; set; } = "";

		#endregion

		/// <summary>
		///  Трансформация панели при монтаже в элемент более высокого уровня
		/// </summary>
		public SpaceItemMatrix3d MountingTransformMatrix { get; } = new();

		public DbScsPanel()
		{
			// The panel's own space item and the unit item, which receives the mounting matrix,
			// are wrapped together as this panel's Space.
			var item = new DbPanel19SpaceItem(this);
			var unitSpaceItem = new DbScsShell19UnitSpaceItem(MountingTransformMatrix);
			Space = new DbWrapperSpace(this, new List<IDbSpaceItem>
			{
				item,
				unitSpaceItem
			});
		}

		/// <summary>
		/// Assigned in the constructor; the protected setter lets subclasses replace it.
		/// </summary>
		public IDbSpace Space { get; protected set; }

		[PropertyOrder(100)]
		[DataFieldPrimitive(Name = "Name", Text = PlatformLocalizationDictionary.Name, Main = true, Category = PlatformLocalizationDictionary.Main)]
		[EvosProperty(typeof(EvosProductNameAndPartNamePropertySetter), false)]
		public override string DbName
		{
			get => _dbName;
			set
			{
				_dbName = value;
				// The name is copied into Text as well, so the two stay equal whenever DbName is
				// set.
				Text = value;
			}
		}

		private string _dbName = string.Empty;

		[PropertyOrder(101)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Series, Name = "Series", Category = PlatformLocalizationDictionary.Main)]
		[EvosProperty(typeof(EvosProductSeriesPropertySetter), false)]
		public virtual string DbSeries
		{
			get => _dbSeries;
			// The series is also the item's Category (see the Category override), so it is set
			// through the base helper instead of being assigned directly.
			set => SetCategoryChangedValue(ref _dbSeries, value);
		}

		[SpecField(Text = PlatformLocalizationDictionary.SpecDescriptionOrDbDescriptionOrDbName, Category = PlatformLocalizationDictionary.Main)]
		public string DbSpecDescriptionOrDbDescriptionOrDbName
		{
			get
			{
				// Returns the first non-empty of spec description, description and name. For
				// example, an empty spec description with the description "Patch" gives "Patch".
				// If all three are empty, DbName is returned as it is.
				if (!string.IsNullOrEmpty(DbSpecDescription))
					return DbSpecDescription;
				if (!string.IsNullOrEmpty(DbDescription))
					return DbDescription;
				return DbName;
			}
		}

		[PropertyOrder(107)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.EtmCode,
			Category = PlatformLocalizationDictionary.Main,
			CadPlatform = CadPlatform.EvviVel)]
		public virtual string EtmCode { get; set; }

		private string _dbSeries = string.Empty;


		[PropertyOrder(109)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.WebLinkName, Name = "Url",
			Category = PlatformLocalizationDictionary.Main,
			Description = PlatformLocalizationDictionary.WebLinkDescription,
			EditorType = typeof(UrlEditor))]
		[EvosProperty(typeof(EvosManufacturerWebLinkPropertySetter), false)]
		public virtual string Url { get; set; }

		/// <summary>
		/// Деталировка, либо 3d модель
		/// </summary>
		[PropertyOrder(110)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.Деталировка,
			Category = PlatformLocalizationDictionary.Main,
			HasResetMenuItem = true)]
		public virtual DbGraphic DbGraphicRef { get; set; }

		#endregion
		#region IDb3dViewProvider Members

		/// <summary>
		/// 3D вид элемента. Если <see cref="DbScsPanel.DbGraphicRef" /> не содержит сущностей, то
		/// используется представление по умолчанию.
		/// </summary>
		public virtual IDbGraphic Db3dView
		{
			get
			{
				// The default graphic is rebuilt on every read from the current SlotSize and
				// matrix, so changes to either show up on the next read.
				return !HasGraphic(DbGraphicRef) ? _defaultGraphic.Get(SlotSize, MountingTransformMatrix) : DbGraphicRef;
			}
		}

		private static bool HasGraphic(IDbGraphic graphic)
		{
			// A null graphic, a null view or zero entities all give false without throwing.
			return graphic?.GraphicView != null && graphic.GraphicView.Entities.Count > 0;
		}

		#endregion
		#region TypeData properties


		/// <summary>
		/// Высота устройства в юнитах
		/// </summary>
		[PropertyOrder(201)]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.Высота_Units_, Category = PlatformLocalizationDictionary.Body)]
		public virtual int SlotSize
		{
			get => _slotSize;
			// Zero and negative values become 1: 0 → 1, -3 → 1, 2 → 2.
			set => _slotSize = value > 0 ? value : 1; //Только значения больше нуля 
		}

		/// <summary>
		/// Имя файла блока вида спереди в УГО
		/// </summary>
		[PropertyOrder(202)]
		[ResetValueMenuItem]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяФайлаБлокаУГО, Name = "BlockFileName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_,
			EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
		public virtual string BlockFileName
		{
			get => _blockViewFileName;
			set
			{
				//Если файл изменился - то имя блока сбрасываем
				if (_blockViewFileName != value)
					BlockName = "";
				// The comparison uses the old file name before it is overwritten. Setting the same
				// name keeps BlockName; any other value, even going from "" to a file, clears it.
				// If a loader sets BlockName before BlockFileName, the name is therefore wiped.
				_blockViewFileName = value;
			}
		}

		private string _blockViewFileName = "";

		/// <summary>
		/// Имя файла блока вида сзади в УГО
		/// </summary>
		[PropertyOrder(204)]
		[ResetValueMenuItem]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяФайлаБлокаВидСзадиУГО, Name = "BackBlockFileName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_,
			EditorType = typeof(ShellViewDwgOpenEditor), DefaultValue = "19-PANELS.dwg")]
		public virtual string BackBlockFileName
		{
			get => _backBlockViewFileName;
			set
			{
				//Если файл изменился - то имя блока сбрасываем
				if (_backBlockViewFileName != value)
					BackBlockName = "";
				// Same rule as BlockFileName, applied to BackBlockName.
				_backBlockViewFileName = value;
			}
		}

		private string _backBlockViewFileName = "";

		/// <summary>
		/// Unlike BlockName there is no initializer, so this starts as null rather than "".
		/// </summary>
		[PropertyOrder(205)]
		[ResetValueMenuItem]
		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ИмяБлокаУГОВидСзади, Name = "BackBlockName", Category = WireCommonLocalizationDictionary.ВидПанели_УГО_,
			TypeConverter = typeof(BackViewValuesConverter))]
		public virtual string BackBlockName { get; set; }

		/// <summary>
		/// Глубина
		/// </summary>
		[PropertyOrder(100)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Depth, Category = PlatformLocalizationDictionary.Dimensions)]
		[EvosProperty(typeof(EvosDimensionsLengthOrDepthPropertySetter), false)]
		public virtual double Depth { get; set; }

		/// <summary>
		/// Ширина
		/// </summary>
		[PropertyOrder(101)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Width, Category = PlatformLocalizationDictionary.Dimensions)]
		[EvosProperty(typeof(EvosDimensionsWidthPropertySetter), false)]
		public virtual double Width { get; set; }

		/// <summary>
		/// Высота
		/// </summary>
		[PropertyOrder(102)]
		[DataFieldPrimitive(Text = PlatformLocalizationDictionary.Height, Category = PlatformLocalizationDictionary.Dimensions)]
		[EvosProperty(typeof(EvosDimensionsHeightPropertySetter), false)]
		public virtual double Height { get; set; }

		/// <summary>
		/// Картинка
		/// </summary>
		[DataOldImageFieldName("DbImage")]
		[PropertyOrder(111)]
		[DataFieldParent(Text = PlatformLocalizationDictionary.Image, Category = PlatformLocalizationDictionary.Main, MainImage = true, HasResetMenuItem = true)]
		public virtual DbImages DbImageRef { get; set; }

		#endregion

		[EvosProperty(typeof(EvosCategoryPropertySetter), false)]
		public override string Category
		{
			// Read-only; the category is the series, so changing DbSeries moves the item.
			get { return DbSeries; }
		}


		#region IPropertyGridImageProvider Members

		IImageSource IPropertyGridImageProvider.PropertyGridImage
		{
			// With no image reference the grid shows no image.
			get { return DbImageRef == null ? null : DbImageRef.Image; }
		}

		public event EventHandler PropertyGridImageChanged;

		private void OnPropertyGridImageChanged()
		{
			// The event is raised only when it has subscribers.
			if (PropertyGridImageChanged != null)
				PropertyGridImageChanged(this, EventArgs.Empty);
		}

		#endregion

		/// <summary>
		/// Shared by all panels. While it is null, ViewValuesConverter offers an empty list.
		/// </summary>
		public static IShellPanelViewManager ShellPanelViewManager { get; set; }

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.ТипИсполнения, Category = PlatformLocalizationDictionary.Body, ReadOnly = true, Visible = false)]
		public DeviceInstallationType InstallationType
		{
			// Always reports Stand; any value written is discarded.
			get => DeviceInstallationType.Stand;
			// Игнорируем пришедшее значение - так как для ГЩУ всегда устанавливаем ТипИсполнения - 0 при получении из ИСУ
			set { }
		}

		[DataFieldPrimitive(Text = WireCommonLocalizationDictionary.GeomData, Category = PlatformLocalizationDictionary.Body, Visible = false)]
		public string UnitMatrixStrData
		{
			// The hidden field that persists the mounting matrix as text. Reading serialises the
			// matrix; writing parses the string back into it.
			get => MountingTransformMatrix.ToStringData();
			set => MountingTransformMatrix.SetFromString(value);
		}

		/// <summary>
		/// Each read returns a new default matrix.
		/// </summary>
		public SpaceItemMatrix3d BoardMatrix => new();
	}
}
