/*
 * Models a serializable commutation panel whose device record is a DbOpsController. The device is
 * chosen through DbIdProp: its setter stores the id in the base class and reloads. Db then reads
 * the loaded reference back as a DbOpsController. The text colour comes from PanelColorResolver,
 * and the panel adds nothing to the building model.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.Platform.Platform;
using Prisarix.Reflection;
using Prisarix.Utils;
using JetBrains.Annotations;
using IContainer = Prisarix.Platform.Platform.IContainer;

namespace Prisarix.SCS
{
	[System.Serializable]
	[DbMapType(typeof (DbOpsController))]
	[SpecTable(
		Text = WireCommonLocalizationDictionary.COMMUTATOR,
		Category = WireCommonLocalizationDictionary.COMMUTATION_EQUIPMENT)]
	[UgoType(2020, Text = WireCommonLocalizationDictionary.COMMUTATION_PANEL, Version = 12)]
	public sealed class ScsCommutatorPanel : ScsPanel, IBuildingModelObjectProvider
	{
		/// <summary>
		/// Hides the base Version with `new` and is kept equal to the Version given in the UgoType
		/// attribute.
		/// </summary>
		public new const int Version = 12;

		[SpecField(Text = PlatformLocalizationDictionary.DEVICE)]
		public DbOpsController Db
		{
			// The `as` cast yields null rather than throwing when DbRef holds a different record
			// type.
			get { return DbRef as DbOpsController; }
		}

		protected override IDbObject EmptyDbRef()
		{
			return DbOpsController.EmptyObjRef;
		}

		public ScsCommutatorPanel(IAcadNet net, IContainer container)
			: base(net, container)
		{
			// A commutation panel starts as neither master nor slave and is markable.
			// ScsGroupPanel sets _isMarkablePanel to false for itself instead.
			IsSlave = false;
			IsMaster = false;
			_isMarkablePanel = true;
		}

		public ScsCommutatorPanel(IAcadNet net)
			: this(net, CwPlatform.ResolveNotNull<IContainer>())
		{
		}

		#region TextColor

		public override CwColor TextColor
		{
			get
			{
				return PanelColorResolver.GetColor(this);
			}
		}

		#endregion

		#region DbId

		[PropertyOrder(102)]
		[Property(
			Text = PlatformLocalizationDictionary.DEVICE,
			Category = PlatformLocalizationDictionary.MainCategory,
			HasResetMenuItem = true)]
		[PropPageButton(
			Text = PlatformLocalizationDictionary.DEVICE,
			Icon = Prisarix.Data.Images.DbEdit,
			HandlerType = typeof(DbIdEditorButtonHandler))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(UITypeEditor))]
		[TypeConverter(typeof(DbIdConverterWithSelector<CommutatorPanelDbIdPropSelector>))]
		public int DbIdProp
		{
			get { return base.DbId; }
			set
			{
				// The base id must be stored before Load() so that the reload reads the newly
				// chosen device.
				base.DbId = value;
				Load();
			}
		}

		[UsedImplicitly]
		public System.Type DbIdPropType
		{
			// Reports the runtime type of DbOpsController.EmptyObjRef, so callers learn the record
			// type without having a loaded record.
			get { return EmptyDbRef().GetType(); }
		}

		#endregion

		#region IsCanRemoveObj

		public override bool IsCanRemoveObj
		{
			get { return true; }
		}

		#endregion

		#region Image

		public override System.Enum Image
		{
			get { return ObjectLib.SCS.Db.Images.CommutationPanel; }
		}

		#endregion

		#region ToString

		public override string ToString()
		{
			return Name;
		}

		#endregion

		public List<IBuildingModelObject> GenerateModelObjects(BuildingModelContext context)
		{
			// Always returns a new empty list, so this panel contributes no building model
			// objects.
			return new List<IBuildingModelObject>();
		}
	}
}
