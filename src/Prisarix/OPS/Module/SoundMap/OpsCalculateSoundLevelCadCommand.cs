/*
 * Context-menu CAD command that runs the sound map calculation on the current selection. It throws
 * if the selection is null. It builds a new action object for each run, runs it under a wait
 * cursor, and then lists any skipped contours by name in a message box. Nothing is shown when
 * every contour was either calculated or ignored.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap
{
    /// <summary>
    ///     Выполняет команду расчета звуковой карты.
    /// </summary>
    [CadCommand]
    public sealed class OpsCalculateSoundLevelCadCommand : IOpsCalculateSoundLevelCadCommand
    {
        private readonly ICursor                   _cursor;
        private readonly ICadOpenService            _openService;
        private readonly IOpsSoundLevelCalcService _opsSoundLevelCalcService;
        private readonly IMessageBox               _messageBox;

        public OpsCalculateSoundLevelCadCommand(
            ICadOpenService openService,
            IOpsSoundLevelCalcService opsSoundLevelCalcService,
            ICursor cursor,
            IMessageBox messageBox)
        {
            Guard.ThrowIf.Argument.IsNull(opsSoundLevelCalcService);
            Guard.ThrowIf.Argument.IsNull(cursor);
            Guard.ThrowIf.Argument.IsNull(openService);
            Guard.ThrowIf.Argument.IsNull(messageBox);

            _openService              = openService;
            _opsSoundLevelCalcService = opsSoundLevelCalcService;
            _cursor                   = cursor;
            _messageBox               = messageBox;
        }

        #region IOpsCalculateSoundLevelCadCommand members

        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "OPS_SOUND_MAP";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.Context;

        public void Invoke()
        {
            IReadOnlyList<IAcadObject>? objects = _openService.GetSelectedAcadObjects();
            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

            // A new action object is created on each run, so its visited set starts empty and
            // contours handled in an earlier run are processed again.
            CalculateSoundLevelCommandAction action = new(_opsSoundLevelCalcService);

            ImmutableArray<IAcadContour> skipped;

            // The cursor scope is disposed when the calculation returns or throws, so the wait
            // cursor does not outlive the calculation.
            using (_cursor.SetCursor(Cursors.Wait))
            {
                skipped = action.Invoke(objects);
            }

            if (skipped.IsEmpty)
            {
                return;
            }

            // The localized message receives the names joined with ", ". For example, a room named
            // "101" and a zone with id "Z1" yield "101, Z1". The caption is the localized command
            // title.
            _messageBox.Show(
                string.Format(
                    OpsCoreLocalizationDictionary.SoundMapSkippedWithoutWarningZone_0_.GetLocalizedString(),
                    string.Join(", ", skipped.Select(GetContourName))),
                OpsCoreLocalizationDictionary.ПостроитьКартуУровнейЗвука.GetLocalizedString());
        }

        #endregion

        /// <summary>
        /// Rooms are shown by room name and zones by Id. Any other contour uses its ToString()
        /// text, or an empty string when that returns null.
        /// </summary>
        private static string GetContourName(IAcadContour contour)
        {
            return contour switch
            {
                IRoomContour room         => room.RoomName,
                IBimZoneAreaContour zone => zone.Id,
                _                         => contour.ToString() ?? string.Empty
            };
        }
    }
}
