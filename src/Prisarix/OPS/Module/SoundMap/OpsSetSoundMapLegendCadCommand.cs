/*
 * Context-menu command that sets the sound-map legend bounds from the current selection. It reads
 * the selected objects, takes the first floor contour among them, and asks the floor range
 * provider for a minimum and a maximum. If the provider returns a range, that range is installed
 * through the legend setter. Each early exit leaves the legend as it was, and the command holds no
 * state between invocations.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Acad.BuildingModel;
using Prisarix.OPS.Interfaces.SoundMap;
using Prisarix.Utils;

namespace Prisarix.OPS.Module.SoundMap
{
    /// <summary>
    /// Устанавливает границы легенды звуковой карты по диапазону этажа.
    /// </summary>
    [CadCommand]
    public sealed class OpsSetSoundMapLegendCadCommand : IOpsSetSoundMapLegendCadCommand
    {
        private readonly ICadOpenService _openService;
        private readonly ISoundMapLegendSetter _soundMapLegendSetter;
        /// <summary>
        /// The provider reports success through its bool result and returns the bounds as out
        /// values.
        /// </summary>
        private readonly IOpsSoundMapFloorRangeProvider _soundMapFloorRangeProvider;

        public OpsSetSoundMapLegendCadCommand(
            ICadOpenService openService,
            ISoundMapLegendSetter soundMapLegendSetter,
            IOpsSoundMapFloorRangeProvider soundMapFloorRangeProvider)
        {
            Guard.ThrowIf.Argument.IsNull(openService);
            Guard.ThrowIf.Argument.IsNull(soundMapFloorRangeProvider);
            Guard.ThrowIf.Argument.IsNull(soundMapLegendSetter);

            _openService = openService;
            _soundMapLegendSetter = soundMapLegendSetter;
            _soundMapFloorRangeProvider = soundMapFloorRangeProvider;
        }

        #region IOpsSetSoundMapLegendCadCommand members

        public string Group => "CONTEXT_MENU_COMMANDS";

        public string Name => "OPS_SET_SOUND_MAP_LEGEND";

        public CadCommandTypeEnum Type => CadCommandTypeEnum.Context;

        public void Invoke()
        {
            IReadOnlyList<IAcadObject>? objects = _openService.GetSelectedAcadObjects();
            // A null selection throws here. An empty selection, or one without floors, passes on
            // and ends at the floor check below.
            Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

            // Only the first selected floor is used; with no floor selected the command does
            // nothing.
            IBuildingModelFloorContour? floorContour = objects
                .OfType<IBuildingModelFloorContour>()
                .FirstOrDefault();
            if (floorContour is null)
            {
                return;
            }

            // The legend is left unchanged when the floor yields no range.
            if (!_soundMapFloorRangeProvider.GetRange(floorContour, out double minimum, out double maximum))
            {
                return;
            }

            // The bounds are passed through unchanged, so a floor range of 60 to 95 becomes legend
            // bounds 60 and 95, with no clamping or order check here.
            _soundMapLegendSetter.InstallByUser(minimum, maximum);
        }

        #endregion
    }
}
