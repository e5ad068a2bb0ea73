/*
 * Obsolete canal-unit entry that links a database record to a canal type inside a
 * ScsCanalContainer. DbId is the grid-editable face of the stored DbIdProp, which starts at -1.
 * Its editor button asks the database proxy to pick an object of DbIdType, which depends on
 * CanalType, and only when the unit sits in a ScsCanalContainer. Through IStructureCompose it can
 * be removed and reordered, and it accepts children only for cable and tray types.
 */
using Prisarix.Acad;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using Prisarix.Reflection;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Prisarix.SCS
{
	[UgoType((int)ScsDevices.CanalUnit, Text = "ScsCanalUnit", Version = Version)]
	[Obsolete]
	public sealed class ScsCanalUnit : AcadData, IStructureCompose
	{
		/// <summary>
		/// Версия.
		/// </summary>
		public const int Version = 3;

		/// <summary>
		/// Serialized storage behind DbId; starts at -1 until a record is chosen through the grid.
		/// </summary>
		[UgoProperty]
		public int DbIdProp { get; set; } = -1;

		[UgoProperty]
		[Property(Text = StudioKitLocalizationDictionary.STUDIO_KIT_FIELD_CANAL_TYPE, Category = PlatformLocalizationDictionary.CATEGORY_COMMON, ReadOnly = true)]
		[PropertyOrder(100)]
		public string CabelCanalName { get; set; } = string.Empty;

		[Property(Text = PlatformLocalizationDictionary.FIELD_GLOBAL_ID, Category = PlatformLocalizationDictionary.CATEGORY_COMMON, HasResetMenuItem = true)]
		[PropPageButton(Text = PlatformLocalizationDictionary.FIELD_GLOBAL_ID, Icon = Prisarix.Data.Images.DbEdit,
			HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[PropertyOrder(101)]
		public int DbId
		{
			get { return DbIdProp; }
			set { DbIdProp = value; }
		}

		public IDataObject DbIdDataObjectSelector()
		{
			// Outside a container no selection is offered: null is returned before the database
			// proxy is resolved.
			if (ParentObject is not ScsCanalContainer) return null;


			return CwPlatform.ResolveNotNull<Prisarix.CAE.Db.DatabaseProxyComponent.IDatabaseProxyComponent>()
				.SelectDataObject(DbIdType);
		}

		/// <summary>
		/// Each canal type maps to its own table class; any CanalType other than Cable, Tray or
		/// Tube gives null.
		/// </summary>
		public Type DbIdType => CanalType switch
		{
			ScsCanalTypeEnum.Cable => typeof(DbScsCabelCanal),
			ScsCanalTypeEnum.Tray => typeof(DbScsGutterCanal),
			ScsCanalTypeEnum.Tube => typeof(DbScsTubeCanal),
			_ => null
		};

		public ScsCanalUnit(IAcadNet net) : base(net)
		{
			// Each unit gets its own new system layer. The title is the class name, which ToString
			// also returns.
			Layer = new AcadSystemLayer();
			TitleName = nameof(ScsCanalUnit);
		}

		bool IStructureCompose.IsCanAddToObj
		{
			get
			{
				return CanalType == ScsCanalTypeEnum.Cable ||
				       CanalType == ScsCanalTypeEnum.Tray;
			}
		}
		bool IStructureCompose.IsCanRemoveObj => true;
		bool IStructureCompose.IsCanUpObj => true;
		bool IStructureCompose.IsCanDownObj => true;

		public override Enum Image => Prisarix.Acad.Images.Config;
		[PropertyOrder(102)]
		[UgoProperty]
		[Property(Text = PlatformLocalizationDictionary.FIELD_LAYER, Category = PlatformLocalizationDictionary.CATEGORY_COMMON)]
		public AcadSystemLayer Layer { get; set; }
		[UgoProperty]
		public ScsCanalTypeEnum CanalType { get; set; }

		public override string ToString()
		{
			return TitleName;
		}
	}
}
