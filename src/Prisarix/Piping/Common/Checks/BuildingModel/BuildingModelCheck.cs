/*
 * Groups the building-model checks under one parent: it sets its own display text and check name,
 * then registers two child checks, one for floor-marker existence and one for different floors
 * sharing an absolute height.
 */
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.CAE.ChecksLib.Checks;
using Prisarix.Piping.Common.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.Piping.Common.Checks.BuildingModel
{
    /// <summary>
    /// Проверка модели здания и её компонент
    /// </summary>
    public sealed class BuildingModelCheck : CaeBaseCheck
    {
        /// <inheritdoc />
        public BuildingModelCheck(IAcadNet net) :
            base(net)
        {
            Text = PipingCommonLocalizationDictionary.МодельЗдания.GetLocalizedString();
            NameOfCheck = PipingCommonLocalizationDictionary.ПроверкиКорректностиМоделиЗдания.GetLocalizedString();

            // Both children are built on the same net this parent received.
            AddChildCheck(new FloorMarkerExistenceCheck(net));
            AddChildCheck(new DifferentFloorsHaveSameAbsoluteHeight(net));
        }
    }
}
