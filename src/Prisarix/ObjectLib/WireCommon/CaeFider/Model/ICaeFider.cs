namespace Prisarix.ObjectLib.WireCommon.CaeFider.Model {
    using Prisarix.Acad;
    using Prisarix.Common.Nets;
    using Prisarix.Data;
    using Prisarix.Electrica;
    using System;
    using System.Collections.Generic;
    using Prisarix.Electrica.Reports.ShellReport;
    using Prisarix.ObjectLib.WireCommon.Db.Localization;
    using Prisarix.SCS;
    using Prisarix.CAE.Model.Markable;
    using Prisarix.Studio.Tree;

    /// <summary>
    /// Интерфейс объекта группового щита
    /// </summary>
    public interface ICaeFider : IElSupplyObject, IFiderTypeProvider, IAcadMasterSlaveObject {
        
        /// <summary>
        /// Суммарное сопротивление при макс. загрузке (SN)
        /// </summary>
        ScsElKzResult KzResistUp {
            // Read-only because it is a computed result, not user input.
            get;
        }
        
        /// <summary>
        /// Номер группового щита
        /// </summary>
        string GroupNumber { get; set; }
        
        /// <summary>
        /// Потери напряжения при max нагрузке
        /// </summary>
        double dUup { get; set; }

        /// <summary>
        /// Фаза
        /// </summary>
        /// <value>фаза</value>
        ElPhaseEnum PhaseVal { get; set; }

        /// <summary>
        /// Settable list, so whoever assigns it owns its contents. Callers must not assume it is
        /// kept in sync with GetShellSupplyFiders.
        /// </summary>
        List<ICaeFider> SupplyFidersCache { get; set; }

        /// <summary>
        /// Потери напряжения при min нагрузке
        /// </summary>
        double dUDown { get; set; }
        
        /// <summary>
        /// Описание
        /// </summary>
        [ElShellReportField(Text = WireCommonLocalizationDictionary.NotSet0530)]
        string DescriptionName { get; set; }

        /// <summary>
        /// Имя щита
        /// </summary>
        string BoardName { get; }

        /// <summary>
        /// Надпись
        /// </summary>
        [ElShellReportField(Text = WireCommonLocalizationDictionary.Label)]
        string Label { get; set; }
        
        /// <summary>
        /// Электрическая группа сети
        /// </summary>
        CAE.ElGroupNet FiderGroupNet { get; set; }

        /// <summary>
        /// Активное сопротивление группового щита
        /// </summary>
        double FiderActiveResistance {  get; }

        /// <summary>
        /// Реактивное сопротивление группового щита
        /// </summary>
        double FiderReactiveResistance { get;}


        /// <summary>
        /// Получить все кабели с групового щита
        /// </summary>
        ICollection<CaeFiderDeviceData> GetChainSegments();

        /// <summary>
        /// Получить групповой щит
        /// </summary>
        ICaeFider GetFider();

        /// <summary>
        /// isAlert is passed through to the implementation, which decides how problems are
        /// reported.
        /// </summary>
        List<ICaeFider> GetShellSupplyFiders(bool isAlert);

        /// <summary>
        /// Номер цепи распределительного щита
        /// </summary>
        int ShellSecNum { get; set; }

        string UserDescription { get; set; }

        /// <summary>
        /// Index of searchedObject among the slaves of slaveType.
        /// </summary>
        int GetSlaveTypeIndex(Type slaveType, IAcadObject searchedObject);

        /// <summary>
        /// Switches tracing between manual and automatic mode. WireTraceModeImage reflects this
        /// state.
        /// </summary>
        bool IsManualWireTraceMode { get; set; }

        /// <summary>
        /// Typed as Enum so each implementation can return its own image key enumeration.
        /// </summary>
        Enum WireTraceModeImage { get; }
    }

}
