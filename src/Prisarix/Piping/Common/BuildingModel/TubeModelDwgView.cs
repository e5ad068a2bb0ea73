/*
 * Declares the drawing view of a 3D pipe segment, which HorizontalTubeModelDwgView extends. It
 * carries the fixture flag, diameter and wall-thickness note texts, the system id and the slope
 * direction, and implements ITbBuildingModelObject, whose IsFixture lets AcadAcsoNetGenerator skip
 * fittings.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Studio.DocCore;
using Prisarix.Utils;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.Piping.Common.Localization;
using Prisarix.PipingDB;
using Prisarix.PipingDB.Localization;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Piping.Common.BuildingModel
{
	[OldNoteType("TubeModel")]
	[NoteTable(Text = PipingCommonLocalizationDictionary.Труба_3DМодель_)]
	[UgoType(6509, Version = Version, Text = PipingCommonLocalizationDictionary.Труба_3DМодель_, IsVisibleInUgoEditor = false)]
	public class TubeModelDwgView : ConnectorModelDwgView, ITbBuildingModelObject
	{
		public const int Version = 11;

		public TubeModelDwgView(IAcadNet net) : base(net)
		{
		}

		[UgoProperty]
		public bool IsFixture { get; set; }

		[UgoProperty]
		[NoteField(Text = PipingCommonLocalizationDictionary.УсловныйДиаметр)]
		public string NoteDiameter { get; set; }

		[UgoProperty]
		[NoteField(Text = PipingDBLocalizationDictionary.Наружний_диаметрTb)]
		public string NoteOutDiameter { get; set; }
		
		[UgoProperty]
		[NoteField(Text = PipingDBLocalizationDictionary.ТолщинаСтенкиTb)]
		public string NoteWallSize { get; set; }

		[UgoProperty]
		public int SystemId { get; set; }

		[NoteField(Text = CaeProjectLocalizationDictionary.СистемаTb)]
		public string SystemName => CwPlatform.ResolveNotNull<IWaterSystemService>().GetSystemShortNameById(SystemId);

		[UgoProperty]
		[NoteField(Text = CadToolwareLocalizationDictionary.НаправлениеУклонаTb)]
		public LeftModeType NoteSlopeOrientation { get; set; }
    }
}
