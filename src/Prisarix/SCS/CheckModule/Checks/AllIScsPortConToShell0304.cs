/*
 * Flags every port in the drawing net that has no Master. Each such port gets an error that names
 * its owner (via GetName), its database name and its title, and points at the owner. Every other
 * port counts as a success, so each port adds to exactly one of the two counters.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.SCS.Localization;

namespace Prisarix.SCS.CheckModule.Checks
{
    /// <summary>
    /// Проверка подключения портов к стойкам/панелям
    /// </summary>
    internal sealed class AllIScsPortConToShell0304 : ScsBaseCheck
    {
        /// <inheritdoc />
        public AllIScsPortConToShell0304(IAcadNet net) : base(net)
        {
            Text            = ScsCoreLocalizationDictionary.ПодключениеПортовКСтойкам_панелям.GetLocalizedString();
            NameOfCheck      = ScsCoreLocalizationDictionary.ПроверкаПодключенияПортовКСтойкам_панелям.GetLocalizedString();
        }

        /// <inheritdoc />
		protected sealed override void Check()
		{
		    foreach (IScsPort portObj in AcadNet.GetNodes<IScsPort>())
		    {
                if (portObj.Master == null)
                {
                    // The error is attached to MainOwner rather than to the port, so the
                    // highlighted object is the port's owner, which is also the first name in the
                    // message.
                    CaeCheckErrorObj errorObj = new CaeCheckErrorObj(string.Format(ScsCoreLocalizationDictionary.ПортНеПодключенНиВОднуИзПанелей___0___Панель__1___Порт__2__.GetLocalizedString(), GetName(portObj.MainOwner), ScsPort.GetPortDbName(portObj), portObj.TitleName));
                    errorObj.AddErrorObj(portObj.MainOwner);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                    continue;
                }

			    CountSuccObject++;
		    }
		}
    }
}
