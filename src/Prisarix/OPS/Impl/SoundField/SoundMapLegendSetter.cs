/*
 * Places a sound-map legend at a point the user picks. It prompts through the scaled selection
 * service and stops if picking does not succeed. Otherwise it passes the point and the level
 * range, as whole decibel levels, to the legend installer, which builds the legend there.
 */
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces.SoundMap;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Impl.SoundField
{
    /// <summary>
    /// Устанавливает легенду для шумовой карты
    /// </summary>
    [Component]
    public sealed class SoundMapLegendSetter : ISoundMapLegendSetter
    {
        private readonly Acad.IScaledSelectionService _acadServicesScaledSelection;
        private readonly ISoundLegendComplexInstaller _legendComplexInstaller;

        /// <summary>
        /// Создает объект <see cref="SoundMapLegendSetter"/>
        /// </summary>
        /// <param name="acadServicesScaledSelection">Реализация <see cref="Acad.IScaledSelectionService"/></param>
        /// <param name="legendComplexInstaller">Реализация <see cref="ISoundLegendComplexInstaller"/></param>
        public SoundMapLegendSetter(
            Acad.IScaledSelectionService acadServicesScaledSelection,
            ISoundLegendComplexInstaller legendComplexInstaller)
        {
            ThrowIf.Argument.IsNull(legendComplexInstaller, "legendComplexInstaller");
            ThrowIf.Argument.IsNull(acadServicesScaledSelection, "acadServicesScaledSelection");
            _acadServicesScaledSelection = acadServicesScaledSelection;
            _legendComplexInstaller = legendComplexInstaller;
        }

        /// <summary>
        /// Установить на чертеж объект <see cref="OpsSoundLegend"/>
        /// </summary>
        public void InstallByUser(double minSoundVolume, double maxSoundVolume)
        {
            Point3d basePoint;
            // The localized prompt starts with a newline so it begins on a line of its own.
            var error = _acadServicesScaledSelection.SelectUserPoint(out basePoint, $"\n{LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.StringSelectPoint)}");

            // Any result other than ErrCode.Ok ends the call without installing anything and
            // without raising an error.
            if (error != ErrCode.Ok)
            {
                return;
            }

            // The int casts truncate the volumes toward zero, so 54.9 and 114.7 become 54 and 114.
            _legendComplexInstaller.InstallLegend(basePoint, (int)minSoundVolume, (int)maxSoundVolume);
        }
    }
}
