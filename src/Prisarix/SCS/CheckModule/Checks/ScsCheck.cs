/*
 * Groups the SCS layout checks and defines some of them. ScsCheck sets its caption and registers a
 * fixed set of child checks on the same net. ScsCheckSwitchPanels10 compares, for each switch
 * panel in each cabinet, the cords the connected ports need with the panel's capacity.
 * ScsObjectConnectedWithTraceCheck runs its base check only under rectilinear routing, and
 * ScsPlintDbIdCheck checks each phone profile module for a valid database reference. Each check
 * raises CountSuccObject for a passing object, or adds an error naming the object to ErrorList and
 * raises CountErrorObject.
 */
namespace Prisarix.SCS.CheckModule.Checks
{
    using System.Linq;
    using JetBrains.Annotations;
    using Prisarix.Acad;
    using Prisarix.CAE;
    using Prisarix.CAE.ChecksLib;
    using Prisarix.CAE.ChecksLib.Checks;
    using Prisarix.CAE.Project;
    using Prisarix.Data;
    using Prisarix.ObjectLib.WireCommon.CheckService;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.ObjectLib.WireCommon.ScsPanel.Shell;
    using Prisarix.ObjectLib.WireCommon.Traces.Trace;
    using Prisarix.Platform.Localization;
    using Prisarix.SCS.Localization;
    using Prisarix.SCS.TraceModule;
    using Prisarix.Studio.Tree;

    /// <summary>
    /// Проверки СКС
    /// </summary>
    public sealed class ScsCheck : ScsBaseCheck
    {
        public ScsCheck(IAcadNet net, IEmptyTraceCanalCreatorService canalCreatorService)
            : base(net)
        {
            // The net is passed to the base constructor before this guard runs.
            Guard.ThrowIf.Argument.IsNull(canalCreatorService, nameof(canalCreatorService));
            Guard.ThrowIf.Argument.IsNull(net, nameof(net));

            Text = WireCommonLocalizationDictionary.ПроверкаКомпоновкиШкафовСКС.GetLocalizedString();
            NameOfCheck = WireCommonLocalizationDictionary.ПроверкаКомпоновкиШкафовСКС.GetLocalizedString();

            // Every child receives the same net; two are registered through AddChildCheck instead
            // of Children.Add.
            Children.Add(new CheckIDbObjects07(net));
            Children.Add(new CaeTrace180TurnCheck(net));
            AddChildCheck(new ScsObjectConnectedWithTraceCheck(net));
            Children.Add(new ScsPlintDbIdCheck(net));
            Children.Add(new CheckFittingsDbId(net));
            Children.Add(new AllIScsPortConToShell0304(net));
            Children.Add(new CheckConnCabel09(net));
            Children.Add(new CheckCountIScsPort23(net));
            Children.Add(new CheckDoubleUsageGp16(net));
            Children.Add(new CheckModuleCount13(net));
            Children.Add(new CheckNumSlaves17(net));
            Children.Add(new CheckNumSwitchPanel21(net));
            Children.Add(new CheckPortCabel06(net));
            Children.Add(new CheckProfileUsingModule05(net));
            Children.Add(new CheckShellName20(net));
            Children.Add(new ScsCheckSwitchPanels10(net));
            Children.Add(new CheckTraceForAllPorts(net));
            Children.Add(new CaeOnePlaneCheck(net));
            Children.Add(new CableNumberingCheck(net));
            AddChildCheck(new ScsTraceCanalCheck(net, canalCreatorService));
        }
    }

    /// <summary>
    /// Контроль превышения количества коммутационных портов в панели над их фактическим подключением
    /// </summary>
    internal sealed class ScsCheckSwitchPanels10 : ScsBaseCheck
    {
        public ScsCheckSwitchPanels10([NotNull] IAcadNet net)
            : base(net)
        {
            Text = ScsCoreLocalizationDictionary.ПревышениеПодключенийКПанели_стойкеИнформационныхПортов.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.Кол_воПортовВКоммутационнойПанелиНеМенееКол_ваПодключенногоОборудования_информационныхРазъемов_
                .GetLocalizedString();
        }

        protected override void Check()
        {
            // Every ScsShellDistr node in the net is checked.
            foreach (var shell in AcadNet.GetNodes<ScsShellDistr>())
            {
                CheckShell(shell);
            }
        }

        private void CheckShell(IScsShellDistr shell)
        {
            foreach (var shellPlint in shell.PanelList)
            {
                // Only switch panels are counted; other panel kinds add neither success nor error.
                if (shellPlint is ScsSwitchPanel switchPanel)
                {
                    CheckSwitchPanel(switchPanel, shell);
                }
            }
        }

        private void CheckSwitchPanel(ScsSwitchPanel switchPanel, IAcadObject shell)
        {
            // Ten ports needing 2 cords each give 20; a panel with 24 inlets of 1 cord gives 24,
            // and 20 ≤ 24 passes. Equal values also pass.
            var shellCordCount = switchPanel.PortList.Sum(x => x.PortType.InletCordCount);
            var panelCount = switchPanel.InletCount * switchPanel.PortType.InletCordCount;
            if (shellCordCount <= panelCount)
            {
                CountSuccObject++;
            }
            else
            {
                // The message joins a general text with the cabinet and panel titles.
                var errorObj = new CaeCheckErrorObj(
                    ScsCoreLocalizationDictionary.КПанелиПодключеноБольшеПортов_ЧемКол_воГнезд_.GetLocalizedString()
                    + string.Format(ScsCoreLocalizationDictionary.Шкаф__0___Панель__1__.GetLocalizedString(), shell.TitleName, switchPanel.TitleName)
                );
                // The cabinet, not the panel, is attached as the error object.
                errorObj.AddErrorObj(shell);
                ErrorList.Add(errorObj);
                CountErrorObject++;
            }
        }
    }

    /// <summary>
    /// Объекты к трассам
    /// </summary>
    public sealed class ScsObjectConnectedWithTraceCheck : CaeObjectConnectedWithTraceCheck
    {
        /// <inheritdoc />
        public ScsObjectConnectedWithTraceCheck(IAcadNet net)
            : base(net)
        {
        }

        /// <inheritdoc />
        protected override void Check()
        {
            // Under any other routing method the check records nothing, neither successes nor
            // errors.
            if (ScsAutoTracer.TraceRoutingMethod ==
                ObjectLib.WireCommon.PathEstimation.TraceRoutingMethodEnum.RectilinearPath)
            {
                base.Check();
            }
        }
    }

    /// <summary>
    /// Проверка привязки модулей телефонного кросса к БД
    /// </summary>
    public sealed class ScsPlintDbIdCheck : ScsBaseCheck
    {
        public ScsPlintDbIdCheck(IAcadNet net) : base(net)
        {
            Text = ScsCoreLocalizationDictionary.ПривязкаКБДМодулейТелефонногоКросса.GetLocalizedString();
            NameOfCheck = ScsCoreLocalizationDictionary.ПроверкаПривязкиМодулейТелефонногоКроссаКБД.GetLocalizedString();
        }

        /// <inheritdoc />
        protected override void Check()
        {
            foreach (var plint in AcadNet.GetNodes<ScsPhoneProfile>())
            {
                // A module with a valid database reference counts as a success.
                if (plint.UsingModule.IsValidDbRef())
                {
                    CountSuccObject++;
                }
                else
                {
                    // The message names the module's owner title and the module title, and the
                    // module itself is attached.
                    var errorObj = new CaeCheckErrorObj(string.Format(
                        ScsCoreLocalizationDictionary.Модуль_0___1_НеЗаданаПривязкаКБД.GetLocalizedString(), 
                        plint.MainAcadNodeOwner.TitleName, plint.TitleName));
                    errorObj.AddErrorObj(plint);
                    ErrorList.Add(errorObj);
                    CountErrorObject++;
                }
            }
        }
    }
}
