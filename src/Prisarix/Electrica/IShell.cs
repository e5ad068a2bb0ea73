/*
 * Contract for a shell object that joins many roles from its base interfaces with shell data. That
 * data covers names, series and schema block, board and distribution types, consumer and
 * bus-structure lists, and earthing and input settings. It also covers mounting height, fider name
 * masks, the calculation result, short-circuit current and winding voltages. Members marked
 * Obsolete remain part of the contract.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.Common.Nets;
using Prisarix.Data;
using Prisarix.SCS;
using Prisarix.SP130;
using Prisarix.Studio.DocCore;

namespace Prisarix.Electrica
{
    /// <summary>
    /// IComparable&lt;IShell&gt; lets a list of shells be sorted with List.Sort or ordered through
    /// Comparer&lt;IShell&gt;.Default.
    /// </summary>
    public interface IShell : IFidersShell, ICaeShell, INode, IRefToDb, IAcadObject, IPortMaster, IPortMasterSlave, IPortArchitecture, IAdditionalCableObject, IComparable<IShell>, IComposeRenumberDevice, ILabeledObject
    {
        /// <summary>
        ///     Название одного щита
        /// </summary>
        string ShellComment { get; }

        string ShellDbSeries { get; }

        /// <summary>
        ///     Также название одного щита
        /// </summary>
        string ShellIpName { get; }

        BoardDistributionType BoardDistributionType { get; }

        ElBoardType GetBoardType();

        string SchemaBlockName { get; }

        List<IConsumerData> GetShellConsumers();

        EarthingObjectMode EarthingMode { get; }

        BoardInputType BoardInputType { get; }

        BoardInputDestination BoardInputDestination { get; }

        List<ElWireWrapper> WiresToTransformer { get; }

        /// <summary>
        /// Both heights are settable and each has its own NoteField label; nothing in this contract
        /// ties one to the other.
        /// </summary>
        [NoteField(Text = CadToolwareLocalizationDictionary.MountingHeight)]
        double MountingHeight { get; set; }

        [NoteField(Text = CadToolwareLocalizationDictionary.MountingHeightMm)]
        double MountingHeightMm { get; set; }

        double Kst { get; set; }

        List<ElShellBusStructure> GetShellStructure();

        string OutFiderMask { get; set; }

        string InFiderMask { get; set; }

        string SecFiderMask { get; set; }

        string AiFiderMask { get; set; }

        IScsPwCalcResult CalculationResult { get; }

        /// <summary>
        /// Ток трехфазного КЗ
        /// </summary>
        double ThreePhaseShortCircuitCurrent { get; set; }
        
        double RatedVoltageOfHvWinding { get; }

        double RatedVoltageOfLvWinding { get; }

        BuildingTypeEnum BuildingType { get; set; }

        /// <summary>
        /// Obsolete without arguments makes each use produce a compiler warning, not an error.
        /// </summary>
        [Obsolete]
        int UsingWireDbId { get; set; }

        [Obsolete]
        double LengthToTransformer { get; }

        [Obsolete]
        double ReactiveSystemUpResistance { get; set; }
    }
}
