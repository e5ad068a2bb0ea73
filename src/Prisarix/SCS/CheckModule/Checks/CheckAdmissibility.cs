using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Module.Checks;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <summary>
    /// Класс для проверки корректности введенных данных в модели
    /// </summary>
    public sealed class CheckAdmissibility : ScsBaseCheck
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="net">Объект для работы с чертежом</param>
        public CheckAdmissibility(IAcadNet net) : base(net)
        {
            // This check does no work of its own and only groups its three child checks.
            Text        = ScsCoreLocalizationDictionary.ПроверкиДопустимости.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.ПроверкиДопустимости.GetLocalizedString();

            Children.Add(new CheckLengthUtp24(net));
            Children.Add(new WcCheckCanalFilling(net));
            Children.Add(new CheckShellFilling(net));
        }
    }
}
