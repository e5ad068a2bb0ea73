/*
 * Supplies the data for the cable dictionary report. PrepareShells first has the shell filler
 * service fill the net's shells, then reads the distribution shells and the phone crosses. Every
 * list method works the same way: it loads the bank, gets the ids for one class constant, opens
 * each id through the net and keeps only objects of the expected type. The bank is reloaded on
 * every list call, so each list reflects the bank at the moment it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;

namespace Prisarix.SCS
{
    /// <summary>
    /// Сервис предоставляющий данные необходимые для построения отчета типа словарь кабелей
    /// </summary>
    [Component]
    public sealed class CableDictionaryReportService : ICableDictionaryReportService
    {
        private readonly IScsShellFillerService _scsShellFillerService;
        private readonly IWoBankCollection _bankCollectionService;

        /// <summary>
        /// Both dependencies are required, and a null one throws here at construction rather than
        /// during a report.
        /// </summary>
        public CableDictionaryReportService(IScsShellFillerService scsShellFillerService, IWoBankCollection bankCollectionService)
        {
            Guard.ThrowIf.Argument.IsNull(scsShellFillerService, nameof(scsShellFillerService));
            Guard.ThrowIf.Argument.IsNull(bankCollectionService, nameof(bankCollectionService));

            _scsShellFillerService = scsShellFillerService;
            _bankCollectionService = bankCollectionService;
        }

        private List<ScsShellDistr> GetDistrList(IAcadNet net)
        {
            _bankCollectionService.LoadBank();

            _bankCollectionService.GetBankColl(out GlobalId[] collResult, (int)AcadCadClassesID.WO_CLASS_SHELL_DISTR);

            // OfType drops ids that open as null or as an object of another type, so the list can
            // be shorter than collResult.
            return collResult.Select(net.OpenObject).OfType<ScsShellDistr>().ToList();
        }

        private List<ScsPhoneCross> GetPhoneCrossList(IAcadNet net)
        {
            _bankCollectionService.LoadBank();

            _bankCollectionService.GetBankColl(out GlobalId[] collResult, (int)AcadCadClassesID.WO_CLASS_CROSS);

            return collResult.Select(net.OpenObject).OfType<ScsPhoneCross>().ToList();
        }

        /// <summary>
        /// Получает список телефонных кроссов, созданных для АРМ-а
        /// </summary>
        /// <param name="net"></param>
        /// <returns></returns>
        public List<ScsPhoneCrossWp> GetPhoneCrossWpList(IAcadNet net)
        {
            _bankCollectionService.LoadBank();

            _bankCollectionService.GetBankColl(out GlobalId[] collResult, (int)AcadCadClassesID.WO_CLASS_CROSS_WP);

            return collResult.Select(net.OpenObject).OfType<ScsPhoneCrossWp>().ToList();
        }

        /// <summary>
        /// Приводит к двузначному виду число
        /// </summary>
        /// <param name="portNum"></param>
        /// <returns></returns>
        public string DoubleFormatPort(int portNum)
        {
            // For example, 7 becomes "07" and 0 becomes "00", while 12 stays "12". Negative
            // numbers fail the lower bound, so -3 stays "-3".
            if (portNum < 10 && portNum >= 0)
                return $"0{portNum}";
            
            return portNum.ToString();
        }

        public void PrepareShells(IAcadNet net, out List<ScsPhoneCross> phCrosses, out List<ScsShellDistr> shells)
        {
            // The net's shells are filled before either list is read from the bank.
            _scsShellFillerService.FillNetShells(net);

            shells = GetDistrList(net);

            phCrosses = GetPhoneCrossList(net);
        }
    }
}
