/*
 * Reports every port in the net that has no cord attached. The error names the port and its owner
 * and points at the owner. Each port with at least one entry in UsingCords counts as a success
 * instead.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <summary>
    /// Проверка количество кабеля в соединении 
    /// </summary>
    internal sealed class CheckCountIScsPort23 : ScsBaseCheck
    {
        /// <inheritdoc />
        public CheckCountIScsPort23(IAcadNet net) : base(net)
        {
            Text        = ScsCoreLocalizationDictionary.НенулевоеКол_воКабеляВСоединении.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.Кол_воИспользуемыхКабелейВСоединенииБольше0_ля.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (IScsPort port in AcadNet.GetNodes<IScsPort>())
            {
                if (port.UsingCords.Count <= 0)
                {
                    // The message arguments are the port title first and then the owner's name
                    // from GetName.
                    CaeCheckErrorObj errorObj = new CaeCheckErrorObj(string.Format(ScsCoreLocalizationDictionary.УПорта_0_ВОбъекте__1__НеПодключенНиОдинКабель.GetLocalizedString(), port.TitleName, GetName(port.MainOwner)));
                    errorObj.AddErrorObj(port.MainOwner);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    continue;

                }

                CountSuccObject++;
            }
        }
    }
}
