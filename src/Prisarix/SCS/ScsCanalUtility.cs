/*
 * Obsolete canal-accessory entry that ties a database supplement record to a canal type and turns
 * it into a specification object. DbId edits the stored DbIdProp, which starts at -1. DbIdType
 * picks the supplement table from CanalType, and SafeCoef, defaulting to 1, becomes the spec
 * quantity. GetSpecObject builds, loads and returns a supplement only for cable or tray types with
 * a positive DbId.
 */
using Prisarix.Acad;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbSegment;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbOldTables;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Reflection;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Prisarix.SCS
{
	[UgoType((int)ScsDevices.CanalUtility, Text = "ScsCanalUtility",
		Version = Version)]
	[Obsolete]
	public sealed class ScsCanalUtility : AcadData, IStructureCompose
	{
		/// <summary>
		/// Версия.
		/// </summary>
		public const int Version = 4;

		[UgoProperty]
		public int DbIdProp { get; set; } = -1;

		/// <summary>
		/// Backing field for SafeCoef; starts at 1, matching the Ugo default value.
		/// </summary>
		private double _safeCoef = 1;

		public ScsCanalUtility(IAcadNet net) : base(net)
		{
		}

		[Property(Text = PlatformLocalizationDictionary.FIELD_GLOBAL_ID, Category = PlatformLocalizationDictionary.CATEGORY_COMMON, HasResetMenuItem = true)]
		[PropPageButton(Text = PlatformLocalizationDictionary.FIELD_GLOBAL_ID, Icon = Prisarix.Data.Images.DbEdit, HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[PropertyOrder(101)]
		public int DbId
		{
			get { return DbIdProp; }
			set { DbIdProp = value; }
		}

		/// <summary>
		/// Always returns null, so no database object selection is offered for this entry.
		/// </summary>
		public IDataObject DbIdDataObjectSelector()
		{
			return null;
		}

		public Type DbIdType
		{
			get
			{
				// Tube and Automatic have no supplement table; any other value also falls through
				// to null.
				switch (CanalType)
				{
					case ScsCanalTypeEnum.Automatic:
					case ScsCanalTypeEnum.Tube:
						return null;
					case ScsCanalTypeEnum.Cable:
						return typeof(DbScsCableCanalSupplement);
					case ScsCanalTypeEnum.Tray:
						return typeof(DbScsGutterSupplement);
				}

				return null;
			}
		}

		[UgoProperty]
		public ScsCanalTypeEnum CanalType { get; set; }

		[UgoProperty(DefValue = 1)]
		[Property(Text = CaeProjectLocalizationDictionary.SAFE_COEFF, Category = PlatformLocalizationDictionary.CATEGORY_COMMON)]
		public double SafeCoef
		{
			get { return _safeCoef; }
			set
			{
				// Negative values are ignored and the previous coefficient is kept, while zero is
				// accepted. Example: setting -0.5 after 1.2 leaves 1.2.
				if (value < 0)
					return;
				_safeCoef = value;
			}
		}


		bool IStructureCompose.IsCanAddToObj => false;
		bool IStructureCompose.IsCanRemoveObj => true;
		bool IStructureCompose.IsCanUpObj => true;
		bool IStructureCompose.IsCanDownObj => true;

		public override Enum Image => Prisarix.Acad.Images.Spec;

		public override string ToString()
		{
			return TitleName;
		}

		/// <summary>
		/// Returns null for Tube and Automatic, and also for cable or tray when DbId is zero or
		/// negative.
		/// </summary>
		internal IDbSpecificationObject GetSpecObject()
		{
			switch (CanalType)
			{
				case ScsCanalTypeEnum.Tube:
				case ScsCanalTypeEnum.Automatic:
					break;
				case ScsCanalTypeEnum.Cable:
					var cableCanalSupplement =
						new ScsCableCanalSupplement(Net);
					cableCanalSupplement.DbId = DbId;
					// Load is called with the DbId already set, before the positive-id check.
					// SafeCoef is then copied into SpecCount, so a returned object carries the
					// coefficient as its quantity.
					cableCanalSupplement.Load();
					cableCanalSupplement.SpecCount = SafeCoef;
					if (DbId > 0)
					{
						return cableCanalSupplement;
					}

					break;
				case ScsCanalTypeEnum.Tray:
					var scsGutterSupplement =
						new ScsGutterSupplement(Net);
					scsGutterSupplement.DbId = DbId;
					scsGutterSupplement.Load();
					scsGutterSupplement.SpecCount = SafeCoef;
					if (DbId > 0)
					{
						return scsGutterSupplement;
					}

					break;
			}

			return null;
		}
	}
}
