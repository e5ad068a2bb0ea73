/*
 * Checks that every fitting data object in the net is bound to a database record, where a DbId
 * above zero counts as bound. Check only delegates to CheckFittings. CheckFittings adds a success
 * for each bound object, and for each unbound one adds an error with a fixed message and the
 * object itself to point at.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <summary>
    /// Проверяет объект СВТ-ЛКТ-Короб на привязку к базе данных.
    /// </summary>
    internal sealed class CheckFittingsDbId : ScsBaseCheck
    {
        /// <inheritdoc />
        public CheckFittingsDbId(IAcadNet net) : base(net)
        {
            Text        = ScsCoreLocalizationDictionary.ПривязкаСоединительныхЭлементовКБазеДанных.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.ПроверкаПривязкиСоединительныхЭлементовКоробов_Лотков_ТрубКБазеДанных.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            CheckFittings();
        }

        /// <summary>
        /// Проверяет объект СВТ-ЛКТ-Короб и группы объектов СВТ-ЛКТ-Короб на привязку к базе данных.
        /// </summary>
        private void CheckFittings()
        {
            foreach (var fittingDataObject in AcadNet.GetNodes<IFittingDataObject>())
            {
                // Zero and negative ids both count as unbound.
                if (fittingDataObject.DbId > 0)
                {
                    CountSuccObject++;
                    continue;
                }
                CountErrorObject++;
                // The message carries no name, so the attached object is the only thing that tells
                // the user which fitting failed.
                CaeCheckErrorObj errorObj = new CaeCheckErrorObj(ScsCoreLocalizationDictionary.СоединительныйЭлементНеПривязанКБазеДанных.GetLocalizedString());
                errorObj.AddErrorObj(fittingDataObject);
                ErrorList.Add(errorObj);
            }
        }
    }
}
