/*
 * Defines an abstract vertical trace object that exposes its label, comment, mounting height and
 * dimensions to note fields and property panels. The mounting height is stored once in
 * millimeters, and the meter property converts through MmInM. Assigning a new height outside
 * serialization sets both DownHeight and UpHeight to it. It then calls the OnMountingHeightChanged
 * hook, rebuilds the structure, puts the 3D center at that height, and refreshes the view. Width,
 * height and depth are read from Db and cannot be written here.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Emit;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Localization;
using Prisarix.Acad.Objects;
using Prisarix.Graphic.Interfaces;
using Prisarix.Reflection;
using Prisarix.Literal;
using Prisarix.Studio;
using Prisarix.Studio.DocCore;

namespace Prisarix.Acad
{

	[NoteTable(Text = PlatformLocalizationDictionary.ВертикальныеОбъекты)]
	public abstract class AcadVerticalTraceObject : AcadVerticalTrace, ITraceVerticalObject
	{
		[NoteField(Text = ProjectLocalizationDictionary.Обозначение)]
		public abstract string Label { get; set; }

		[NoteField(Text = CadToolwareLocalizationDictionary.Обозначение_Маркировка__Выноска_)]
		public string ObjectLabel { get => Label; set => Label = value; }

		/// <summary>
		/// Reads as Label unless overridden, and the empty setter drops writes, so setting
		/// ObjectComment does nothing at this level.
		/// </summary>
		public virtual string Comment { get => Label; set { } }

		[NoteField(Text = CadToolwareLocalizationDictionary.Наименование__Выноска_)]
		public string ObjectComment { get => Comment; set => Comment = value; }

		protected AcadVerticalTraceObject(IAcadNet net) : base(net)
		{
		}

		private double _mountingHeightMm;
		[UgoProperty]
		[NoteField(Text = CadToolwareLocalizationDictionary.ВысотаУстановки_М_Выноска_)]
		[Obsolete]
		public virtual double MountingHeight
		{
			get => MountingHeightMm / MmInM;
			set => MountingHeightMm = value * MmInM;
		}

		[NoteField(Text = CadToolwareLocalizationDictionary.ВысотаУстановки_Мм_Выноска_)]
		[PropertyOrder(120)]
		[Property(Text = DesignPropertyLiteral.Основные, Category = MultiLanguagePropertyLiteral.Размещение, ExceptApplication = new[] { ApplicationTypeEnum.AcadBatchSecond })]
		public virtual double MountingHeightMm
		{
			get => _mountingHeightMm;
			set
			{
				// Assigning the same value returns early, so no height propagation or view refresh
				// happens.
				if (_mountingHeightMm.Equals(value))
				{
					return;
				}

				_mountingHeightMm = value;

				// While serialization is in progress only the field is stored, so DownHeight,
				// UpHeight and the view keep their loaded state.
				if (SerializationInProgress)
				{
					return;
				}

				// Both ends get the mounting height, which makes TraceVerticalShift zero after any
				// user edit.
				DownHeight = value;
				UpHeight = value;
				OnMountingHeightChanged();
				OnRecalcView();
				UpdateView(false);
			}
		}

		public virtual bool NeedTraceConnection => true;

		public virtual double ConnectionHeightMm
		{
			get
			{
				// Yields 0 when the graphic provider does not expose a connection position.
				if (!(DbGraphicProvider is IDbConnectionPositionInfo info))
				{
					return 0;
				}
				return info.ConnectionHeight;
			}
		}

		[NoteField(Text = CadToolwareLocalizationDictionary.ВысотнаяОтметка_М_Выноска_)]
		public virtual string NoteLevel
		{
			get
			{
				var contour = this.GetContour<IBuildingModelFloorContour>();
				// Adds the absolute height of the enclosing floor contour, or 0 without one;
				// mounting 1200 on a floor at 3000 formats 4200.
				return HeightFormatUtils.GetFormatedAbsolutHeight(MountingHeightMm + (contour?.FloorAbsolutHeight ?? 0));
			}
		}
		public const int Version = 5;
		[PropertyOrder(121)]
		[NoteField(Text = MultiLanguagePropertyLiteral.ВысотаУстановкиСМ)]
		public string MountingHeightStr
		{
			get
			{
				// Truncates toward zero and always shows a sign: 1500.7 gives "+1500", -300 gives
				// "-300", 0.9 gives "+0".
				return $"{(int)MountingHeightMm:+#;-#;+0}";
			}
		}

		protected virtual void OnMountingHeightChanged()
		{

		}


		protected override double TraceVerticalShift
		{
			get
			{
				// Offset of the mounting height above the lower end; the setter's assignments make
				// it 0 until DownHeight is changed elsewhere.
				return MountingHeightMm - DownHeight;
			}
		}

		protected override void OnRecalcView()
		{
			// The structure is rebuilt before the 3D center is placed at the mounting height.
			UpdateStructure();
			SetCenter3DHeight(MountingHeightMm);
		}

		public virtual bool IsLeafObject => false;

		[NoteField(Text = Ugo.LiteralAcadDocCore.Ширина)]
		public virtual double Width
		{
			// Each dimension reads from Db only when it implements IObjectWithDimensions,
			// otherwise 0.
			get => (Db as IObjectWithDimensions)?.Width ?? 0;
			set { }
		}

		[NoteField(Text = Ugo.LiteralAcadDocCore.Высота)]
		public virtual double Height
		{
			get => (Db as IObjectWithDimensions)?.Height ?? 0;
			set { }
		}

		[NoteField(Text = Ugo.LiteralAcadDocCore.Глубина)]
		public virtual double Depth
		{
			get => (Db as IObjectWithDimensions)?.Depth ?? 0;
			set { }
		}
	}
}
