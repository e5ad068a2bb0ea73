/*
 * Builds a sound-level legend at a given point out of three drawing objects. These are a colour
 * grid clamped to the colour mapper's level range, a note attached to that grid, and a complex
 * element on the grid's net that groups both. InstallLegend creates them in that order because
 * each step needs the one before it. If a later step returns null, it deletes the objects already
 * made. Only when the complex exists are both objects added to it by id. The complex content and
 * colour grid are then refreshed, and all three objects are saved.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.Acad.Net;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.SoundMap.Colors;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Studio.NoteCore;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using OpsLocalization = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;

namespace Prisarix.OPS.Impl.SoundField
{
	[Component]
	public sealed class SoundLegendComplexInstaller : ISoundLegendComplexInstaller
	{
		private readonly IWoObjectFactory _woObjectFactory;
		private readonly IWoFactory _woFactory;
		private readonly IAcadNetFactory _netFactory;
		private readonly INoteService _noteService;
		private readonly ISoundColorMapper _colorMapper;

		public SoundLegendComplexInstaller(IWoObjectFactory woObjectFactory, IWoFactory woFactory, IAcadNetFactory netFactory, INoteService noteService, ISoundColorMapper colorMapper)
		{
			Guard.ThrowIf.Argument.IsNull(colorMapper);
			Guard.ThrowIf.Argument.IsNull(woFactory);
			Guard.ThrowIf.Argument.IsNull(noteService);
			Guard.ThrowIf.Argument.IsNull(netFactory);
			Guard.ThrowIf.Argument.IsNull(woObjectFactory);

			_woObjectFactory = woObjectFactory;
			_woFactory = woFactory;
			_netFactory = netFactory;
			_noteService = noteService;
			_colorMapper = colorMapper;
		}

		public void InstallLegend(Point3d pos, int minLevel, int maxLevel)
		{
			// Equal levels still go ahead and give a one-level legend.
			if (minLevel > maxLevel) return; //Если нет данных - не вставляем

			// CreateGrid has already saved the grid. That is why a failure below has to delete it
			// rather than just drop the reference.
			OpsSoundLegendGrid soundGrid = CreateGrid(pos, minLevel, maxLevel);
			IAcadObject note = CreateNote(pos, soundGrid);
			if (note is null)
			{
				soundGrid.Delete();
				return;
			}

			// The complex is created on the grid's own net, not on a new one.
			OpsSoundLegend complex = CreateComplex(pos, soundGrid.Net);

			if (complex is null)
			{
				soundGrid.Delete();
				note.Delete();
				return;
			}

			// Members are added by ids looked up from each object's handle.
			complex.AddObjectToComplex(_woFactory.GetIdByHandle(soundGrid.AcId.handle));
			complex.AddObjectToComplex(_woFactory.GetIdByHandle(note.AcId.handle));

			// Both refresh steps run before any SaveMe, so the saved state of all three objects
			// comes after the refresh.
			complex.RefreshComplexContent();
			complex.UpdateColorGrid();

			soundGrid.SaveMe();
			note.SaveMe();
			complex.SaveMe();
		}

		private OpsSoundLegend CreateComplex(Point3d pos, IAcadNet net)
		{
			OpsSoundLegend complex = _woObjectFactory.CreateComplexElement<OpsSoundLegend>(net, pos);

			if (complex is null) return default;

			complex.TitleName = OpsLocalization.TotalComplex.GetLocalizedString<ObjectLibOpsLocalizationDictionary>();

			return complex;
		}

		private IAcadObject CreateNote(Point3d pos, IAcadObject colorGrid)
		{
			// The note pattern is found by the grid's type. If no pattern exists, the null return
			// makes InstallLegend delete the grid.
			INotePatternItem notePattern = _noteService.GetPattern(typeof(OpsSoundLegendGrid), default);
			if (notePattern is null) return default;

			IAcadObject note = _noteService.MakeNote(colorGrid, notePattern, pos);

			// The note is given the same localized title as the complex.
			if (note is not null) note.TitleName = OpsLocalization.TotalComplex.GetLocalizedString<ObjectLibOpsLocalizationDictionary>();

			return note;
		}

		private OpsSoundLegendGrid CreateGrid(Point3d pos, int minLevel, int maxLevel)
		{
			// Levels are clamped into the mapper's range. For example, with a mapper range of
			// 30..90, a request of 20..100 becomes 30..90.
			if (minLevel < _colorMapper.MinSoundLevel) minLevel = _colorMapper.MinSoundLevel;
			if (maxLevel > _colorMapper.MaxSoundLevel) maxLevel = _colorMapper.MaxSoundLevel;

			// The as-cast gives null if the factory returns some other type, and the guard then
			// throws instead of returning null.
			OpsSoundLegendGrid dotField = _woObjectFactory.CreateDotField(_netFactory.NewNet(), typeof(OpsSoundLegendGrid)) as OpsSoundLegendGrid;
			Guard.ThrowIf.Variable.IsNull(dotField);

			dotField.Position = pos;
			dotField.MaxSoundLevel = maxLevel;
			dotField.MinSoundLevel = minLevel;

			// Every property, including the fixed cell size, is set before UpdateSoundGrid is
			// called and the grid is saved.
			dotField.CellWidth = 200;
			dotField.CellHeight = 200;

			dotField.UpdateSoundGrid();

			dotField.SaveMe();

			return dotField;
		}
	}
}
