/*
 * Groups three building-model checks under one parent check. The constructor sets localized
 * display text and a check name, then registers child checks for contour marker existence, contour
 * marker uniqueness and different floors sharing the same absolute height.
 */
using Prisarix.Acad;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.CAE.ChecksLib.Checks
{
    /// <summary>
    /// Проверка корректности модели здания
    /// </summary>
    public sealed class BuildingModelCheck : CaeBaseCheck
    {
        /// <summary>
        /// Создает экземпляр класса <see cref="BuildingModelCheck"/>
        /// </summary>
        /// <param name="net">Сеть</param>
        public BuildingModelCheck(IAcadNet net) :
            base(net)
        {
            Guard.ThrowIf.Argument.IsNull(net);

            Text        = CaeProjectLocalizationDictionary.МодельЗдания.GetLocalizedString();
            NameOfCheck = CaeProjectLocalizationDictionary.ПроверкиКорректностиМоделиЗдания.GetLocalizedString();

            // Each child gets the same net. The guard above rejects a null net before any child is
            // built.
            AddChildCheck(new ContourMarkerExistenceCheck(net));
            AddChildCheck(new ContourMarkerUniquenessCheck(net));
            AddChildCheck(new DifferentFloorsHaveSameAbsoluteHeight(net));
        }
    }
}
