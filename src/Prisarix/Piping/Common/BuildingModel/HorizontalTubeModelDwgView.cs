/*
 * Declares the drawing view for a horizontal pipe run. It extends the generic pipe view with slope
 * and absolute-level note texts and a gap-segment flag, all filled in by
 * HorizontalTubeModelDwgViewCreator when the view is built.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.Kit.Doc_Core.NoreCore;
using Prisarix.Piping.Common.Localization;
using Prisarix.Studio.DocCore;

namespace Prisarix.Piping.Common.BuildingModel
{
	[OldNoteType("HorizontalTubeModel")]
	[NoteTable(Text = PipingCommonLocalizationDictionary.ГоризонтальнаяТруба)]
	[UgoType(6515, Version = Version, Text = PipingCommonLocalizationDictionary.ГоризонтальнаяТруба, IsVisibleInUgoEditor = false)]
	public sealed class HorizontalTubeModelDwgView : TubeModelDwgView
	{
		/// <summary>
		/// Passed as the version of this view's UgoType registration.
		/// </summary>
		public const int Version = 12;

		public HorizontalTubeModelDwgView(IAcadNet net) : base(net)
		{
		}

		[UgoProperty]
		[NoteField(Text = PlatformLocalizationDictionary.УклонТрубопровода)]
		public string NoteSlope { get; set; }

		[UgoProperty]
		[NoteField(Text = CadToolwareLocalizationDictionary.Abs_отметка)]
		public string NoteLevel { get; set; }

		[UgoProperty]
		public bool IsGapSegment { get; set; }
	}
}
