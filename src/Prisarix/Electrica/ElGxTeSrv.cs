/*
 * Answers group and technical-equipment lookups for IGxlSetter from the project settings and the
 * tech-task service, and opens selection dialogs on top of the dialog stack. The current power
 * calculation mode (RTM, SP or TEP) from the project settings decides both which group
 * FindGxlGroup returns and whether groups are shown at all.
 */
using System.Collections.Generic;

using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Common.Guard;
using Prisarix.Platform;
using Prisarix.Platform.FormExtension;

using Prisarix.Electrica.ElAppAddIn.GxSettings;
using Prisarix.Electrica.Localization;
using Prisarix.Electrica.Calc.Enums;

namespace Prisarix.Electrica
{
    [Component]
    public sealed class ElGxTeSrv : IGxlSetter
    {
        private readonly IProjectSettingService _projectSettingService;
        private readonly ITechTaskServiceR2 _techTaskServiceR2;
        private readonly IDialogStack _dialogStack;

        public ElGxTeSrv(IProjectSettingService projectSettingService,
                         ITechTaskServiceR2? techTaskServiceR2,
                         IDialogStack dialogStack)
        {
            // Only dialogStack is checked here; techTaskServiceR2 is declared nullable, and
            // FindTeGroup handles it being absent.
            Guard.ThrowIf.Argument.IsNull(dialogStack, nameof(dialogStack));
            _projectSettingService = projectSettingService;
            _techTaskServiceR2 = techTaskServiceR2;
            _dialogStack = dialogStack;
        }

        public bool IsRtmCalculation => _projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.RTM;
        public bool IsSpCalculation => _projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.SP;
        public bool IsTepCalculation => _projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.TEP;

        /// <summary>
        /// The search runs in this order: listed groups by Index, then the repair-light group.
        /// After that, in RTM or TEP mode any unmatched id returns the RTM group, so the
        /// compensator group is matched only in other modes, and null means no match.
        /// </summary>
        public object? FindGxlGroup(int gxlId)
        {
            foreach (var w in _projectSettingService.GxlContainer.GxlList)
            {
                if (w.Index == gxlId) { return w; }
            }
            GxlGroup repairlight = _projectSettingService.GxlContainer.RepairLightGroup;
            if (repairlight.Index == gxlId) { return repairlight; }
            if (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.RTM)
            {
                return _projectSettingService.GxlContainer.RtmGroup;
            }
            if (_projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode == PowerCalcModeEnum.TEP)
            {
                return _projectSettingService.GxlContainer.RtmGroup;
            }
            GxlGroup compensator = _projectSettingService.GxlContainer.CompensatorGroup;
            if (compensator.Index == gxlId) { return compensator; }
            return null;
        }
        public object? FindTeGroup(int teId)
        {
            // Null-conditional access means a missing service, container or list all yield null
            // instead of throwing.
            List<TechnicalEquip>? teList = _techTaskServiceR2?.TeContainer?.FullTeList;
            if (teList == null) { return null; }
            // The first equipment with a matching UnicId wins.
            for (int i = 0; i < teList.Count; i++)
            {
                if (teList[i].UnicId == teId)
                {
                    return teList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Pre-selects the group for gxId when the lookup returns a GxlGroup; the result is the
        /// dialog's selection when it returns true, otherwise null.
        /// </summary>
        public object? SelectGxlGroupDelegate(int gxId)
        {
            var dialog = new SelectGxForm()
            {
                SelectedGx = FindGxlGroup(gxId) as GxlGroup
            };
            return dialog.ShowDialogOnOwner(_dialogStack) != true ? null : dialog.SelectedGx;
        }

        object? IGxlSetter.SelectTeDelegate(TechnicalEquip? currentEquip, LoadingCategory? loadingCategory)
        {
            return _techTaskServiceR2.SelectTechnicalEquip(loadingCategory, currentEquip);
        }

        /// <summary>
        /// Groups are shown only outside the RTM and TEP modes.
        /// </summary>
        public bool ShowGx
        {
            get
            {
                PowerCalcModeEnum powerCalcMode = _projectSettingService.ProjectSettings.ProjectMode.PowerCalcMode;
                if (powerCalcMode == PowerCalcModeEnum.RTM) { return false; }
                if (powerCalcMode == PowerCalcModeEnum.TEP) { return false; }
                return true;
            }
        }

        /// <summary>
        /// Presents a TechnicalEquip as a grid row: the ColumnInfo attributes lay out read-only
        /// name and linked-consumer count columns, and the colour is read from the wrapped
        /// equipment while assigning it has no effect.
        /// </summary>
        sealed class TeWrapper : IRecordColor
        {
            public TeWrapper(TechnicalEquip techEquip)
            {
                TechEquip = techEquip;
            }
            public TechnicalEquip TechEquip { get; }
            [ColumnInfo(Name = "Наименование", Text = PlatformLocalizationDictionary.Наименование,
                ReadOnly = true, ColumnNumber = 1, Width = 10)]
            public string Name => TechEquip.ToString();
            [ColumnInfo(Name = "Число привяз. объектов", Text = ElectricaCoreLocalizationDictionary.ЧислоПривяз_Объектов,
                ReadOnly = true, ColumnNumber = 2, Width = 3)]
            public string Count => TechEquip.MyConsumers.Count.ToString();
            public CwColor RecordColor { get => ((IRecordColor)TechEquip).RecordColor; set { } }
        }
    }
}
