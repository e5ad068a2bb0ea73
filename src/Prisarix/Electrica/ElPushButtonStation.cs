/*
 * Models a push-button control station as a slave vertical-cable object that takes its name,
 * comment, marking flags and box dimensions from a database record. For terminal marking it
 * follows control-cable connections from the station to the object at the end of the chain. It
 * passes through other ITeInfoMark objects recursively and carries a shared visited list so that a
 * loop ends. The constructor resolves the cable master service that the connection walk depends
 * on. A small selector class supplies the record type for the DbId editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;

using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.Data;
using Prisarix.Data.Localization;
using Prisarix.Data.UI;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

using LocalizationManager = Prisarix.Platform.Localization.LocalizationManager;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica
{
	#region ElPushButtonStation class

	/// <summary>
	/// Кнопочный пост управления
	/// </summary>
	[DbMapType(typeof(DbElPushButtonStation))]
	[SpecTable(Text = ElsLocalizationDictionary.ElPushButtonStation, Category = DataBaseLocalizationDictionary.ElsSpecTableTitle)]
	[SpecTableSb(Text = ElsLocalizationDictionary.ElPushButtonStation, Category = DataBaseLocalizationDictionary.ElsSpecTableTitle)]
	[UgoType(3070, Text = ElsLocalizationDictionary.ElPushButtonStationUgo, Version = Version)]
	public sealed class ElPushButtonStation : ScsVerticalCableObject, ITeInfoMark
	{
		/// <summary>
		/// Resolved in the constructor with ResolveNotNull; TeSubSlave reads connections through
		/// it.
		/// </summary>
		private readonly IScsControlCableMaster _scsControlCableMaster;

		public const int Version = 15;

		#region Properties
		#region Own public properties
		/// <summary>
		/// Объект БД
		/// </summary>
		[SpecField(Text = PlatformLocalizationDictionary.DBValue)]
		public DbElPushButtonStation Db {get {return DbRef as DbElPushButtonStation;}}

		protected override IDbObject EmptyDbRef()
		{
			return DbElPushButtonStation.EmptyObjRef;
		}

		/// <summary>
		/// Имя кнопочного поста
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.ObjectType, Category = PlatformLocalizationDictionary.Decision)]
		[PropertyOrder(100)]
		[UgoProperty]
		[SpecField(Text = PlatformLocalizationDictionary.ObjectType)]
		public override string Label
		{
			get { return _label; }
			set
			{
				_label = value;
				// Keeping TitleName in step makes the label the first line of the tooltip.
				TitleName = value;
			}
		}
		/// <summary>
		/// The constructor assigns Label again, which also sets TitleName.
		/// </summary>
		private string _label = ElsLocalizationDictionary.ElPushButtonStationBlockL.GetLocalizedString();

		/// <summary>
		/// Комментарий кнопочного поста
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.Comment, Category = PlatformLocalizationDictionary.Decision)]
		[PropertyOrder(120)]
		[UgoProperty]
		[SpecField(Text = PlatformLocalizationDictionary.Comment)]
		public override string Comment {get; set;} = ElsLocalizationDictionary.ElPushButtonStationComment.GetLocalizedString();

		/// <summary>
		/// Отвечает за нумерацию оборудования
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.IsDoMarking, Category = PlatformLocalizationDictionary.Decision)]
		[PropertyOrder(110)]
		[UgoProperty(DefValue = true)]
		public override bool IsDoMarking { get; set; } = true;

		/// <summary> Признак, вносить ли объект в спецификацию </summary>
		[Property(Text = PlatformLocalizationDictionary.IsSpecName, Category = PlatformLocalizationDictionary.Placement)]
		[PropertyOrder(190)]
		[UgoProperty]
		public override bool IsSpec { get; set; } = true;
		#endregion
		#endregion

		#region ITeInfoMark
		#region Own public properties
		/// <summary>
		/// Таблица подключения 
		/// </summary>
		/// <returns>Возвращает таблицу подключения</returns>
		[Markable(WireCommonLocalizationDictionary.TerminalSchemaWiring)]
		public string TePosition
		{
			// Each read starts a fresh visited list; the empty setter discards assigned values.
			get { return this.GetTePosition(new List<ITeInfoMark>()); }
			set { }
		}

		public string GetTePosition(List<ITeInfoMark> list)
		{
			// The station is already in the list when it was reached earlier in the same walk, so
			// the recursion text is shown.
			if (list.Contains(this))
				return ElsLocalizationDictionary.ElsRecursion.GetLocalizedString();

			// The explicit interface member needs the cast; the call adds this station to the list
			// before following the chain.
			var subSlave = ((ITeInfoMark)this).GetTeObject(list);
			// "X" marks that the chain ended without an object.
			if (subSlave == null)
				return "X";


			// A labeled object contributes its marking; any other object contributes its
			// TitleName.
			return subSlave is ILabeledObject subSlaveLabel ? subSlaveLabel.Marking : subSlave.TitleName;
		}

		private string _tePositionNumber = string.Empty;

		string ITeInfoMark.TePositionNumber
		{
			get { return _tePositionNumber; }
			set { _tePositionNumber = value; }
		}

		/// <summary>
		/// Номер объекта
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.CompleteMarkerNum)]
		public string TeNumber => String.IsNullOrEmpty(((ITeInfoMark)this).TePositionNumber) ? "1" : ((ITeInfoMark)this).TePositionNumber;

		/// <summary>
		/// Номер объекта с точкой
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.CompleteMarkerNumPoint)]
		public string TeNumberPoint => String.IsNullOrEmpty(((ITeInfoMark)this).TePositionNumber) ? string.Empty : "." + ((ITeInfoMark)this).TePositionNumber;

		/// <summary>
		/// Номер объекта с тире
		/// </summary>
		[Markable(WireCommonLocalizationDictionary.CompleteMarkerNumDash)]
		public string TeNumberDash => String.IsNullOrEmpty(((ITeInfoMark)this).TePositionNumber) ? string.Empty : "-" + ((ITeInfoMark)this).TePositionNumber;
		#endregion
		#endregion

		#region Own methods

		#region Overrides

		public override Enum Image => ElectricaImages.PushButtonStation;

		protected override string GetTooltipString()
		{
			var sb = new StringBuilder();
			sb.Append($"{TitleName}\n");
			// Reads the record name through Db, so a record must be assigned before the tooltip is
			// built.
			sb.AppendFormat(WireCommonLocalizationDictionary.NameHint.GetLocalizedString(), this.Db.DbName);
			sb.AppendLine();
			sb.AppendFormat(WireCommonLocalizationDictionary.MountingHeightHint.GetLocalizedString(), this.MountingHeightMm);
			return sb.ToString();
		}


		/// <summary> Тип объекта </summary>
		public override string Category => ElsLocalizationDictionary.ElPushButtonStation.GetLocalizedString();

		/// <summary>
		/// Индекс картинки в библиотеке
		/// </summary>
		[Property(Text = PlatformLocalizationDictionary.DBValue,
		          Category = PlatformLocalizationDictionary.Placement,
		          HasResetMenuItem = true, ReadOnly = false)]
		[PropPageButton(HandlerType = typeof(DbIdEditorButtonHandler), Text = PlatformLocalizationDictionary.DBValue, Icon = Images.Db)]
		[PropertyOrder(110)]
		[UgoProperty]
		[Editor(typeof(DbIdEditor<DbIdEditorButtonHandler>), typeof(System.Drawing.Design.UITypeEditor))]
		[RefreshProperties(RefreshProperties.All)]
		[TypeConverter(typeof(DbIdConverterWithSelector<PushButtonStationDbIdSelector>))]
		public override int DbId { get; set; }

		/// <summary>
		/// The same type that PushButtonStationDbIdSelector returns.
		/// </summary>
		public Type DbIdType => EmptyDbRef().GetType();

		protected override int GetDbId()
		{
			return DbId;
		}

		
		/// <summary>
		/// Свойство возвращает объект подключенный к дополнительному выходу (т.е. объекта подключенного к объекту подключенного
		/// к масте-объекту.) Если таковой объект отсутствует, возвращается null.
		/// </summary>
		/// <returns>Объект из дополнительной цепочки. Если объект отутствует - возвращается null.</returns>
		public IAcadObject TeSubSlave
		{
			get
			{
				// Only the first connection that yields an object decides: a master-port
				// connection with no slave panel is skipped, and any other connection returns at
				// once.
				foreach (var connection in _scsControlCableMaster.GetConnections(this, false))
				{
					// From a master port the result is the parent of the attached slave panel;
					// from a slave port it is the port's own parent.
					if (connection.IsMasterPort)
					{
						if (connection.Port.SlavePanel == null)
							continue;

						return connection.Port.SlavePanel.ParentObject;
					}
					else
					{
						return connection.Port.ParentObject;
					}
				}

				return null;
			}
		}


		IAcadObject ITeInfoMark.GetTeObject(List<ITeInfoMark> list)
		{
			// A revisit returns null, which GetTePosition shows as "X".
			if(list.Contains(this))
				return null;

			// Added before walking on, so a chain that loops back to this station stops here.
			list.Add(this);

			var teRecord = TeSubSlave;
			if (teRecord == null)
				return null;

			// Another ITeInfoMark object is followed with the same list, so the result is the
			// first object in the chain that is not ITeInfoMark, or null.
			if (teRecord is ITeInfoMark te)
				return te.GetTeObject(list);

			return teRecord;
		}
		#endregion

		protected override List<IViewPart> GetGraphicDefaultViewParts()
		{
			var bindAlpha = this.Get3DBindAlphaToUgoOrientation();
			var alpha = Get3DAlphaRotation();
			var beta = Get3DBetaRotation();
			var gamma = Get3DGammaRotation();
			// The box centre is raised by half the record height so its base sits at z = 0; for a
			// height of 400 the centre is at z = 200.
			return new List<IViewPart> {new BoxViewPart (new Point3d(0.0,0.0,Db.Height/2), Db.Depth, Db.Width, Db.Height,bindAlpha,alpha,beta,gamma)};
		}

		public ElPushButtonStation(IAcadNet net) : base(net)
		{
			// Marks the station as a slave object before the label and service are set up.
			IsSlave = true;
			Label = LocalizationManager.Localize(ElsLocalizationDictionary.ElPushButtonStationBlockL);
			_scsControlCableMaster = CwPlatform.ResolveNotNull<IScsControlCableMaster>();
		}
		#endregion
	}
	#endregion

	/// <summary>
	/// Used by the DbId type converter to limit the selectable records to push-button station
	/// records.
	/// </summary>
	public class PushButtonStationDbIdSelector : IObjectTypeSelector
	{
		public Type SelectType()
		{
			return DbElPushButtonStation.EmptyObjRef.GetType();
		}
	}
}
