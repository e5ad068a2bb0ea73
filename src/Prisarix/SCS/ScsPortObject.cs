/*
 * Models a non-master port-object node with a database id, a specification flag and a count. It
 * exposes its ScsPort children and passes the ones that match the given filter to specification
 * reports. It turns itself into one inner building-model element through an IElementModelCreator,
 * which is resolved from the container at construction. ScsPortObjectDbIdSelector lets the DbId
 * property editor ask the node which database type to offer, by way of DbIdType.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.DbPorts;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Utils.Point3d;
using System.Linq;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS
{
	[System.Serializable]
	public class ScsPortObject : AcadData, IDbSpecificationObject, IDbIdProvider, IBuildingModelObjectProvider
	{
		/// <summary>
		///    Версия объекта для сереализации(1. инициализация 2. Получение описания из елемента обороджуемого запроса
		///    3. Добавление колличеста портов из оборуддования запроса 4.описание оченеди) 5. ФОРМАТ ППК для
		///    документирования
		/// </summary>
		public const int Version = 5;

		#region Поля

		/// <summary>
		/// Starts at -1 until a database id is assigned through DbId.
		/// </summary>
		private int _DbId = -1;
		/// <summary>
		/// New port objects are included in the specification by default.
		/// </summary>
		private bool _IsSpec = true;

		/// <summary>
		/// Default specification count is 1.
		/// </summary>
		private double _specCount = 1;

		#endregion

		#region Конструктор

		public ScsPortObject(IAcadNet net, IContainer container)
		    : base(net)
		{
			// Port objects are created as non-master objects.
			IsMaster = false;
		    _elementModelCreator = container.ResolveNotNull<IElementModelCreator>();
		}

		#endregion

		#region Константные свойства

		[SpecField(Text = DbLocalizationDictionary.DescriptionExtended)]
		public DbScsPortObject Db => DbRef as DbScsPortObject;

		protected override string ContentNameDefault =>
			LocalizationManagerExtension.GetLocalizedString(ObjectLibScsLocalizationDictionary.UgoNameScsPortObject);

		#endregion

		#region Свойства ACAD

		[PropertyOrder(102)]
		[UgoProperty]
		[Property(Text = DbLocalizationDictionary.Description, Category = PlatformLocalizationDictionary.Common,
			ReadOnly = true)]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<ScsPortObjectDbIdSelector>))]
		public int DbId
		{
			get => _DbId;
			set => _DbId = value;
		}

		/// <summary>
		/// Derived from the runtime type of the object returned by EmptyDbRef(), not from the
		/// current DbId.
		/// </summary>
		public System.Type DbIdType => EmptyDbRef().GetType();

		/// <summary>
		/// Routes the base class's id lookup to the DbId property.
		/// </summary>
		protected override int GetDbId()
		{
			return DbId;
		}

		[PropertyOrder(103)]
		[UgoProperty]
		[Property(Text = PlatformLocalizationDictionary.Specification, Category = PlatformLocalizationDictionary.Common)]
		public bool IsSpec
		{
			get => _IsSpec;
			set => _IsSpec = value;
		}

		#endregion

		#region Дрчерние объекты узла

		/// <summary>
		/// Fetched from the children on each access rather than cached.
		/// </summary>
		public List<ScsPort> PortList => GetChildren<ScsPort>();

		#endregion

		#region Переопределенные методры и свойтсва

		public override System.Enum Image => Images.ScsPortObject;

		/// <summary>
		/// Copies the ports to an array and keeps only those that specFiltersInfo.ShowObject
		/// accepts, so filtered-out ports never reach the report.
		/// </summary>
		List<IDbSpecificationObject> IDbSpecificationObject.GetChildReportObjects(
			CAE.Model.Markers.IMarkersFiltersInfo specFiltersInfo) =>
			new List<IDbSpecificationObject>(PortList.ToArray().Where(specFiltersInfo.ShowObject));

		#endregion

		#region Свойства конкретного проекта

		[SpecField(Text = PlatformLocalizationDictionary.Title_Count)]
		public double SpecCount
		{
			get { return _specCount; }
			set { _specCount = value; }
		}

		#endregion Свойства конкретного проекта

	    private readonly IElementModelCreator _elementModelCreator;
        /// <summary>
        /// Always returns exactly one element, created by the resolved element model creator with a
        /// default-constructed Matrix3d; the context argument is not read.
        /// </summary>
        public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
        {
            return new List<IBuildingModelObject>
            {
                _elementModelCreator.CreateInnerElement(this, new Matrix3d())
            };
        }
    }

    /// <summary>
    /// Passed to the DbId type converter so that the id selector offers records of the port
    /// object's database type.
    /// </summary>
    public class ScsPortObjectDbIdSelector : IObjectTypeSelector
    {
	    public System.Type SelectType()
	    {
		    // Delegates to DbIdType, so the offered type follows whatever EmptyDbRef() returns for
		    // the port object it wraps.
		    return _portObject.DbIdType;
	    }

	    public ScsPortObjectDbIdSelector(ScsPortObject portObject)
	    {
		    _portObject = portObject;
	    }

	    private readonly ScsPortObject _portObject;
    }
}
