/*
 * Models an abstract electrical distribution board. It holds board settings that are edited in the
 * property grid and persisted. It feeds its input and output feeders into specification reports,
 * and it computes the supply-side impedance and voltage drop used by board calculations. Most
 * calculation inputs go through *ForCalc accessors: when the board sits inside an ElComplexBoard
 * the value comes from that owner, otherwise from the board itself, so a nested board takes its
 * supply data from the owner. The input type (main, main through a transformer, or slave) is
 * derived from the input feeders, and together with the input destination it decides whether
 * GetUpperSystemR and GetUpWireDeltaU use the transformer-and-wires path or the cable-line path.
 * Derived boards provide the feeder lists through InputFiders and ShellFilling, and the shell bus
 * builder turns ShellFilling into the port structure that PortList and the report walk traverse.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Acad.UgoEditor;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Db.DbMaterialSet;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.CAE.UI.Markable;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Data;
using Prisarix.Data.Forms.Design;
using Prisarix.Et;
using Prisarix.Kit;
using Prisarix.Kit.Editors;
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.Db;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.Db.Localization;
using Prisarix.ObjectLib.ESN.Equipment;
using Prisarix.ObjectLib.ESN.Equipment.Boards;
using static Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible.PropertyVisible;
using Prisarix.ObjectLib.ESN.Equipment.Consumer;
using Prisarix.ObjectLib.WireCommon;
using Prisarix.ObjectLib.WireCommon.CabelSupply;
using Prisarix.ObjectLib.WireCommon.CaeFider;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbFider;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.Platform;
using Prisarix.SCS;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.SP130;
using Prisarix.Studio.DocCore;
using Prisarix.Studio.Localization;
using Prisarix.Utils;
using Prisarix.ObjectLib.ESN.Equipment.Boards.PropertyVisible;
using IContainer = Prisarix.Platform.Platform.IContainer;

#endregion

namespace Prisarix.Electrica
{
    /// <summary>
    /// Базовый класс щита отличающийся наличием выходов
    /// </summary>
    [NoteTable(Text = ElsLocalizationDictionary.ElBaseBoard)]
    public abstract class ElBaseBoard 
        : ScsVerticalCableObject,
          IShell,
          IElBaseBoard,
          IConnNetObject,
          IStretchObject
    {

        #region Name and Label Prp

        /// <summary>
        /// Наименование щита
        /// </summary>
        private string _label = ElsLocalizationDictionary.ElBaseBoard.GetLocalizedString();

        /// <summary>
        /// Выполнять маркировку
        /// </summary>
        [PropertyOrder(110)]
        [UgoProperty(DefValue = true)]
        public override bool IsDoMarking { get; set; } = true;

        /// <summary>
        /// Учитывать в спецификации
        /// </summary>
        [PropertyOrder(190)]
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.InSpecification,
            Category = PlatformLocalizationDictionary.Misc)]
        public override bool IsSpec { get; set; } = true;

        /// <summary>
        /// Наименование
        /// </summary>
        [PropertyOrder(100)]
        [UgoProperty]
        [SpecField(Text = PlatformLocalizationDictionary.Name)]
        [Property(Text = PlatformLocalizationDictionary.Name,
            Category = PlatformLocalizationDictionary.General)]
        public override string Label
        {
            get => _label;
            // Writing the label also copies it into TitleName, which ToString returns, so the
            // displayed title follows the name whenever it is edited through this property.
            set { _label = value; TitleName = value; }
        }


        /// <summary>
        /// Пометка (с пометкой родителя) 
        /// </summary>
        public override string Marking
        {
            get
            {
                // When the main owner is another object that carries a marking, the owner's
                // marking is put in front with a comma separator: owner "A1" and own "B2" give
                // "A1, B2". A board that is its own main owner, or whose owner has no marking
                // interface, shows only its own marking. The ReferenceEquals check keeps the board
                // from prefixing itself.
                return !ReferenceEquals(MainOwner, this) && MainOwner is ILabeledObject labeledOwner
                           ? labeledOwner.Marking + ", " + base.Marking
                           : base.Marking;
            }

            // Only the board's own part is stored; the owner prefix is rebuilt by the getter on
            // every read.
            set => base.Marking = value;
        }

        #endregion Name and Label Prp

        #region Earrhing
        /// <summary>
        /// Наличие заземления
        /// </summary>
        [PropertyOrder(130)]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.EarthingMode, 
           Category = PlatformLocalizationDictionary.Specification)]
        public EarthingObjectMode EarthingMode { get; set; }
        #endregion

        /// <summary>
        /// Database identifier of the board's catalog record, persisted with the object and handed
        /// to the base class through GetDbId.
        /// </summary>
        [UgoProperty]
        public override int DbId { get; set; }

        protected override int GetDbId()
        {
            return DbId;
        }

        /// <summary>
        /// Получает Тип ЭТО
        /// </summary>
        /// <returns></returns>
        public virtual ElBoardType GetBoardType()
        {
            // Virtual so that derived boards can report a more specific type; the base class
            // returns the generic base type.
            return ElBoardType.BASE_TYPE;
        }

        /// <summary>
        /// Получает тип объекта базы данных щита
        /// </summary>
        public abstract Type GetBoardDbType();

        /// <summary>
        /// Загрузка с конвертацией щита
        /// </summary>
        public override void Load()
        {
            // Base loading runs first, so the shell converter works on the loaded property values
            // of this board.
            base.Load();
            IShellConverter converter = new ShellConverter();
            converter.Convert(this);
        }

        /// <summary>
        /// Входные фидера
        /// </summary>
        public virtual List<ICaeFider> InputFiders
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Отходящие фидера
        /// </summary>
        public virtual List<IPort> ShellFilling
        {
            get{throw new Exception("The method or operation is not implemented.");}
        }

        /// <summary>
        /// Перенумерация группировок
        /// </summary>
        public virtual void RenumberGroups(string prefix)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// Перенумерация элементов структуры
        /// </summary>
        public virtual void RenumberStructureElements()
        {
            // Renumbering the structure comes down to renumbering groups with an empty prefix, so
            // an override of RenumberGroups changes both operations.
            RenumberGroups(string.Empty);
        }

        /// <summary>
        /// Получает структуру щита.
        /// </summary>
        /// <returns></returns>
        public virtual List<ElShellBusStructure> GetShellStructure()
        {
            // The base board has no bus structure and returns a new empty list on each call.
            return new List<ElShellBusStructure>();
        }

        /// <summary>
        /// Главный щит
        /// </summary>
        public bool IsMainShell => BoardInputTypeForCalc == BoardInputType.MAIN_BOARD;

        /// <summary>
        /// Щит, подключенный через другой щит
        /// </summary>
        public bool IsSubBoard => ParentObject is ElComplexBoard? true: false;

        #region Calculated Prp

        /// <summary>
        /// Hidden from the property grid. It is true for every board that is not a main board fed
        /// through a transformer, and in that case the supply voltage drop is the entered DeltaU
        /// rather than a value computed from wires.
        /// </summary>
        [Property(Visible = false)]
        public bool IsDeltaU => !IsTransformerUpConnection;

        /// <summary>
        /// Потери напряжения на вводе щита
        /// </summary>
        /// <returns></returns>
      
        public double GetUpWireDeltaU(ICaeFider inFider)
        {
            // For a transformer-fed main board the drop is the computed drop over
            // WiresToTransformerForCalc under this feeder's load, plus the manually added extra
            // drop; for any other board it is the entered DeltaU. Both inputs come from the
            // complex owner when there is one. Example: a computed 1.2 plus an additional 0.3
            // gives 1.5.
            return IsDeltaU
                ? DeltaUForCalc
                : CalculateWireDeltaUUp(inFider) + DeltaUAdditionalForCalculations;
        }

        /// <summary>
        /// Вычисляет потери напряжения на кабеле до трансформатора.
        /// </summary>
        private double CalculateWireDeltaUUp(ICaeFider inFider)
        {
            // Sums the voltage drop of each valid wire run between the transformer and the board
            // input, evaluated with the current and power factor of the given feeder. Each run is
            // modelled by a temporary group cable built only for this calculation. The feeder and
            // its CalcResult are dereferenced, so both must be non-null whenever the wire list has
            // valid entries.
            var result = 0.0;

            foreach (var wireWrapper in WiresToTransformerForCalc)
            {
                var wire = wireWrapper.Wire;
                // A missing wire, or one with DbId <= 0, is skipped, as in GetUpperSystemR, so
                // the drops of the valid segments are still summed.
                if (wire == null) continue;
                if (wire.DbId <= 0) continue;

                // A throwaway ElGroupCable with no owner carries the wire's positive-sequence
                // resistance and reactance. Any phase formula other than three-phase is treated as
                // a single-phase load.
                var group = new ElGroupCable(null)
                                {
                                    CableR = wire.R1_Safe, 
                                    CableX = wire.X1_Safe,
                                    IsOnePhaseLoad = inFider.PhaseVal != PhaseFormula.Three
                                };
                // The working voltage follows the load type: single-phase uses the VoltageData 220
                // V constant and three-phase uses the 380 V constant.
                group.WorkDeltaU = group.IsOnePhaseLoad ? VoltageData.U220 : VoltageData.U380;
                // Both the calculated and the normal current are set to the feeder's normal
                // current, and both power factors to its normal cos phi, so the drop reflects
                // normal operation only.
                group.Icalc = inFider.CalcResult.IcalcNormal;
                group.IcalcNormal = inFider.CalcResult.IcalcNormal;
                group.CosPhi = group.CosPhiNormal = inFider.CalcResult.CosPhiNormal;
                // The run's length and parallel count go straight to the group cable, which
                // computes its own drop into dUthis; that value is read immediately afterwards.
                group.CalcThisDeltaU(wireWrapper.Length, wireWrapper.Count);

                result += group.dUthis;
            }

            return result;
        }

        /// <summary>
        /// Builds the impedance of everything upstream of the board input. It keeps running sums of
        /// positive-sequence R1/X1, zero-sequence R0/X0 and loop impedance, plus a list of chain
        /// segments describing each contributor. Only a main board contributes: with a transformer
        /// input it adds the system, the transformer and the wires to it, and with a board input it
        /// adds the entered line values. A slave board gets all zeros and an empty chain list.
        /// </summary>
        public UpperSystemRResult GetUpperSystemR()
        {
            var resultZNull = 0.0;
            var resultRUp = 0.0;
            var resultXUp = 0.0;
            var resultRUp0 = 0.0;
            var resultXUp0 = 0.0;
            var chains = new List<IChainSegment>();

            // Transformer path. The upstream system is represented by its reactance alone, derived
            // from the three-phase short-circuit current and the transformer's winding voltages.
            if (IsTransformerUpConnection)
            {
                // System reactance goes only into the positive-sequence reactance sum; the
                // resistance and zero-sequence sums get nothing from the system.
                resultXUp
                    += CalculatedReactiveSystemUpResistanceForCalc;

                var uVn = RatedVoltageOfHvWinding;
                var uNn = RatedVoltageOfLvWinding;
                var curVn = ThreePhaseShortCircuitCurrent;

                // This has a value exactly when the board sits in an ElComplexBoard. In that case
                // the voltages and short-circuit current recorded in the system segment are taken
                // from the owner, which matches the owner-based reactance added above.
                if( ComplexOwnerReactiveResistance().HasValue)
                {
                    var complexBoard = ComplexOwner as ElComplexBoard;
                    Guard.ThrowIf.Variable.IsNull(complexBoard, nameof(complexBoard));
                    uVn = complexBoard.RatedVoltageOfHvWinding;
                    uNn = complexBoard.RatedVoltageOfLvWinding;
                    curVn = complexBoard.ThreePhaseShortCircuitCurrent;
                }

                // The system segment records the voltages and short-circuit current next to the
                // reactance; it carries no resistance and no zero-sequence values.
                chains.Add(new SystemChainSegment()
                {
                    UVn = uVn,
                    UNn = uNn,
                    CurVn = curVn,
                    X1 = CalculatedReactiveSystemUpResistanceForCalc
                });

                // The transformer also comes from the complex owner when there is one. A
                // transformer without a positive DbId is treated as absent and adds neither
                // impedance nor a chain segment.
                var dbTransformer = UsingTransformerForCalc;
                //Трансформатор на вводе
                if (dbTransformer is not null &&
                    dbTransformer.DbId > 0)
                {
                    // Transformer R1, X1, R0, X0 and Zr are added unscaled, as whole-device
                    // values, unlike wire values, which are multiplied by a length.
                    resultRUp += dbTransformer.R1;
                    resultXUp += dbTransformer.X1;
                    resultRUp0 += dbTransformer.R0;
                    resultXUp0 += dbTransformer.X0;
                    resultZNull += dbTransformer.Zr;

                    // The transformer segment is labelled with the record's full database name and
                    // repeats the same unscaled values.
                    chains.Add(new ObjectLib.WireCommon.CabelSupply.ChainSegment()
                    {
                        Description = dbTransformer.DbFullName,
                        X0 = dbTransformer.X0,
                        X1 = dbTransformer.X1,
                        R0 = dbTransformer.R0,
                        R1 = dbTransformer.R1,
                        ZNull = dbTransformer.Zr
                    });
                }

                // The wire list belongs to the complex owner when there is one. Wrappers without a
                // wire, or whose wire has no positive DbId, are skipped, the same way as in
                // CalculateWireDeltaUUp.
                foreach (var wireWrapper in WiresToTransformerForCalc)
                {
                    var wire = wireWrapper.Wire;

                    if (wire is null ||
                        wire.DbId <= 0)
                    {
                        continue;
                    }

                    // Parallel cables are folded into one equivalent run by dividing the length by
                    // the count: 100 m in 2 parallel cables gives 50, so each per-length value is
                    // multiplied by 50.
                    var conductorLength = wireWrapper.Length / (double)wireWrapper.Count;

                    // All five per-length _Safe values of the wire are scaled by that same
                    // equivalent length.
                    var x0 = wire.X0_Safe * conductorLength;
                    var x1 = wire.X1_Safe * conductorLength;
                    var r0 = wire.R0_Safe * conductorLength;
                    var r1 = wire.R1_Safe * conductorLength;
                    var zNull = wire.Zr_Safe * conductorLength;

                    resultZNull += zNull;
                    resultRUp += r1;
                    resultXUp += x1;
                    resultRUp0 += r0;
                    resultXUp0 += x0;

                    // The segment keeps the raw length and count next to the scaled impedances and
                    // uses the board label as the cable marking.
                    chains.Add(new WireChainSegment()
                    {
                        Wire = wire,
                        CableLength = wireWrapper.Length,
                        CablesCount = wireWrapper.Count,
                        CableMarking = Label,
                        X0 = x0,
                        X1 = x1,
                        R0 = r0,
                        R1 = r1,
                        ZNull = zNull
                    });
                }
            }

            //Кабельные линии на вводе
            if (IsBoardUpConnection)
            {
                // Cable-line path. The five entered or owner-provided values are added as they
                // are, with no length scaling, and one chain segment with a localized description
                // sums them up.
                resultZNull += FullSpecificResistanceForCalc;
                resultRUp += SpecificActiveResistanceDirectSeqForCalc;
                resultXUp += SpecificReactanceDirectSeqForCalc;
                resultRUp0 += SpecificActiveResistanceNullSeqForCalc;
                resultXUp0 += SpecificReactanceNullSeqForCalc;

                chains.Add(new ObjectLib.WireCommon.CabelSupply.ChainSegment()
                {
                    Description = ElsLocalizationDictionary.CableLinesOnInput.GetLocalizedString(),
                    X0 = SpecificReactanceNullSeqForCalc,
                    X1 = SpecificReactanceDirectSeqForCalc,
                    R0 = SpecificActiveResistanceNullSeqForCalc,
                    R1 = SpecificActiveResistanceDirectSeqForCalc,
                    ZNull = FullSpecificResistanceForCalc
                });
            }

            //выдать Лист элементов (значения входного сопротивления RUp, XUp, XUp0, RUp0)
            return new UpperSystemRResult()
            {
                Chains = chains,
                SystemRkzUp = resultRUp,
                SystemRkzUp0 = resultRUp0,
                SystemRkzUpFull = resultZNull,
                SystemXkzUp = resultXUp,
                SystemXkzUp0 = resultXUp0,
            };
        }

        #endregion Calculated Prp

        #region Shell Interface

        /// <summary>
        /// Получить список потребителей.
        /// </summary>
        List<IConsumerData> IShell.GetShellConsumers()
        {
            // Expands the consumer list into single consumer records. Each ElConsumerDataWrp
            // produces Count records, each from its own GetConsumerData call, and one running
            // index numbers them across all wrappers. Entries of any other type in the untyped
            // list are ignored.
            var result = new List<IConsumerData>();

            var i = 0;
            foreach (var consumerDataWrp in СonsumerList.OfType<ElConsumerDataWrp>())
            {
                for (var j = 0; j < consumerDataWrp.Count; ++j)
                {
                    var consumerData = consumerDataWrp.GetConsumerData();
                    // A null record is skipped before the index moves on, so numbering stays
                    // contiguous. Example: wrappers with Count 2 and 1 give indexes 0, 1, 2, and a
                    // null from one call shifts the later ones down instead of leaving a gap.
                    if (consumerData is null) continue;

                    // Each record is tagged with this board's AcId plus its index and points back
                    // to the board as its consumer object.
                    consumerData.ConsumerId = new ConsumerId(AcId, i);
                    consumerData.ConsumerObject = this;
                    result.Add(consumerData);
                    ++i;
                }
            }

            return result;
        }

        /// <summary>
        /// Список всех имеющихся финдеров щита
        /// </summary>
        List<ICaeFider> IFidersShell.AllFiders => this.GetAllFidersRecursive();

        /// <summary>
        /// Список имеющихся выходных финдеров
        /// </summary>
        public List<ICaeFider> OutFiders =>   this.GetAllFidersRecursive().OfType<ICaeFider>()
            .Where(fider => fider.FiderType == FiderTypeEnum.OUTPUT_FIDER).ToList();

        /// <summary>
        /// Выходные фидеры
        /// </summary>
        [NoteField(Text = ElsLocalizationDictionary.OutFiders)]
        public List<ElFider> OutElFiders => OutFiders.OfType<ElFider>().ToList();
        
        /// <summary>
        ///     Комментарий из базы данных
        /// </summary>
        public virtual string ShellComment => string.Empty;

        /// <summary>
        /// Серия щита
        /// </summary>
        public virtual string ShellDbSeries => string.Empty;

        /// <summary>
        /// Наименование базы данных щита.
        /// Используется при экспорте информации по щиту в понятном для РГ-1 формате
        /// </summary>
        public abstract string ShellDbName { get; }

        /// <summary>
        /// Наименование щита ИП (при последовательном наименовании)
        /// </summary>
        public abstract string ShellIpName { get; }

        /// <summary>
        /// Результат расчета для характеристики щита.
        /// </summary>
        [NoteField(Text = StudioKitLocalizationDictionary.CalcResult)]
        IScsPwCalcResult IShell.CalculationResult
        {
            get
            {
                // Only the first input feeder's result stands for the board. With no input
                // feeders, a fresh empty result is returned instead of null.
                List<ICaeFider> inFiders = InputFiders;
                return inFiders.Count > 0 ? inFiders[0].CalcResult : new ScsPwCalcResult();
            }
        }

        public List<IPort> PortList
        {
            get
            {
                // The ports are the cable-out child of each input feeder, skipping feeders without
                // one, followed by the port structure that the bus builder derives from
                // ShellFilling.
                var result = new List<IPort>();
                foreach (ICaeFider caeFider in InputFiders)
                {
                    var cableOut = caeFider.GetChild<ScsCableOut>();
                    if (cableOut is not null )
                    {
                        result.Add(cableOut);
                    }
                }
                result.AddRange(_shellBusBuilder.BuildSectionStructure(ShellFilling)); 
                return result;
            }
        }

        bool IPortMaster.IsDictate
        {
            get
            {
                // A board nested in a complex board, or one that is no longer alive, does not
                // dictate its ports; every other board does.
                if( IsSubBoard) return false;
                if (IsObjectAlive == false) return false;
                return true;
            }
        }

        /// <summary>
        /// The board's port set cannot be expanded.
        /// </summary>
        bool IPortMaster.IsPortExpandable => false;

        #endregion Shell Interface
        //-------------------------
        public override object SlaveOwner => (ParentObject != null)? ParentObject: this;

        /// <summary>
        /// The category text is the localized base-board name, the same text used as the default
        /// label.
        /// </summary>
        public override string Category => ElsLocalizationDictionary.ElBaseBoard.GetLocalizedString();

        #region Link
        /// <summary>
        /// Является одиночным
        /// </summary>
        public override bool IsSingleOut => false;

        /// <summary>
        /// Like IsSingleOut, this is false: CabelOuts and CabelSlaves give one entry per input
        /// feeder, and a board may have several.
        /// </summary>
        public override bool IsSingleSlave => false;

        /// <summary>
        /// Врезки 
        /// </summary>
        public override List<ScsCableOut> CabelOuts
        {
            get
            {
                // One entry per input feeder, in the same order as InputFiders, taken from the
                // feeder's ScsCableOut child.
                var list = new List<ScsCableOut>();
                foreach (ICaeFider caeFider in InputFiders)
                {
                    list.Add(caeFider.GetChild<ScsCableOut>());
                }
                return list;
            }
        }

        /// <summary>
        /// Выводы 
        /// </summary>
        public override List<ScsCableSlave> CabelSlaves
        {
            get
            { 
                // Same shape as CabelOuts, but with each input feeder's ScsCableSlave child.
                var list = new List<ScsCableSlave>();
                foreach (ICaeFider caeFider in InputFiders)
                {
                    list.Add(caeFider.GetChild<ScsCableSlave>());
                }
                return list;
            }
        }
        
        /// <summary>
        /// Выделяет устройство для врезки и вывода..выделяет устройство для выделенного фидера
        /// </summary>
        /// <param name="groupId">Id группы которая выделяет устройство</param>
        /// <returns></returns>
        public override IAcadObject GetCabelInDevice(GlobalId groupId)
        {
            // Looks for the input feeder whose ElFiderSlave child is mastered by the group with
            // the given id and returns that feeder. If no feeder matches, the board itself is
            // returned as the device.
            foreach (ICaeFider fider in InputFiders)
            {
                var slave = fider.GetChild<ElFiderSlave>();
                var master = slave.Master;
                if (master != null && master.AcId == groupId)
                {
                    return fider;
                }
            }
            return this;
        }


        /// <summary>
        /// Формирует объекты для отображения в спецификации информацию о выходных фидерах (для базового щита)
        /// </summary>
        public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            // The base report objects come first; wire data for the output feeders is then
            // appended by walking the bus structure from the top.
            var result = base.GetChildReportObjects(specFiltersInfo);
            GetWireDataFromPortMaster(null,result);
            return result;
        }
        
        /// <summary>
        /// Получает объекты для отображения данных из фидерной шины 
        /// </summary>
        /// <param name="portMaster"></param>
        /// <param name="specData"></param>
        private void GetWireDataFromPortMaster(IPortMaster portMaster, List<IDbSpecificationObject> specData)
        {
            //здесь строим конструкцию из фидерной шины
            foreach (var port in portMaster == null
                                     ? _shellBusBuilder.BuildSectionStructure(ShellFilling)
                                     : portMaster.PortList)
            {
                // With a null master the walk starts at the bus structure built from ShellFilling;
                // otherwise it uses the master's own port list. A nested port master is descended
                // into before the port itself is processed, so inner ports are reported ahead of
                // their enclosing port.
                if (port is IPortMaster masterObj)
                {
                    GetWireDataFromPortMaster(masterObj, specData);
                }
                GetWireData(port, specData);
            }
        }

        /// <summary>
        /// Создает объекты для быстрого доступа к информации о данных фидера.
        /// </summary>
        /// <param name="port"></param>
        /// <param name="specData"></param>
        private void GetWireData(IPort port, List<IDbSpecificationObject> specData)
        {
            //выходной фидер
            if (port is ElFider elFider)
            {
                // Only ElFider ports produce wire data; other port types just pass the walk on to
                // their slaves.
                ElCableSpecCollector.CreateWireData(elFider, specData);
            }
            // Slaves that are themselves ports are visited recursively, so every ElFider reachable
            // through slave links gets reported.
            foreach (var slave in port.Slaves)
            {
                if (slave is IPort portLocal)
                {
                    GetWireData(portLocal, specData);
                }
            }
        }

        /// <summary>
        /// Collects specification objects for feeder equipment. For each feeder in the board's
        /// recursive feeder set that the filter shows, it adds the spec-enabled gadgets with their
        /// children, then the feeder's personal and database utilities. The board's own kit
        /// utilities and personal utilities follow only when the filter shows the board itself.
        /// </summary>
        protected List<IDbSpecificationObject> ChildFiderObjects(IMarkersFiltersInfo specFiltersInfo)
        {
            var dataList = new List<IDbSpecificationObject>();
            foreach (var elFider in this.GetAllFidersRecursive().OfType<ElFider>()
                .Where(specFiltersInfo.ShowObject))
            {
                foreach (var elFiderGadget in elFider.GetChildren<ElFiderGadget>())
                {
                    AddFiderGadgetToSpec(dataList, elFiderGadget, specFiltersInfo);
                }
                if (elFider.PersonalUtility is not null)
                {
                    dataList.AddRange(elFider.PersonalUtility.GetChildReportObjects(specFiltersInfo));
                }
                if (elFider.DbUtility is not null)
                {
                    dataList.AddRange(elFider.DbUtility.GetChildReportObjects(specFiltersInfo));
                }
            }

            if (Db is DbKitItem dbKitItem && specFiltersInfo.ShowObject(this))
            {
                // A board whose Db record is a kit item adds that kit's utilities with quantity 1.
                dataList.AddRange(DbUtilityUnit.GetUtilities(dbKitItem, 1));
            }

            if (PersonalUtility is not null && specFiltersInfo.ShowObject(this))
            {
                // Personal utilities add the report objects of each of their utility units,
                // filtered by the same filter.
                foreach (var acadUtilityUnit in PersonalUtility.Utilities)
                {
                    dataList.AddRange(acadUtilityUnit.GetChildReportObjects(specFiltersInfo));
                }
            }

            return dataList;
        }

        /// <summary>
        /// A gadget with IsSpec false is dropped together with its children; otherwise the gadget
        /// is added first, followed by its filtered children.
        /// </summary>
        private void AddFiderGadgetToSpec(List<IDbSpecificationObject> childFiderObjects,
            ElFiderGadget elFiderGadget, IMarkersFiltersInfo specFiltersInfo)
        {
            if (elFiderGadget.IsSpec is false)
            {
                return;
            }
            
            childFiderObjects.Add(elFiderGadget);
            childFiderObjects.AddRange(elFiderGadget.GetChildrens(specFiltersInfo));
        }
        #endregion Link

        #region Notes
        /// <summary>
        /// Конструктивное исполнение стороны СП
        /// </summary>
        [UgoProperty]
        [Property(Text = PlatformLocalizationDictionary.BuildingType,
                  Category = ElsLocalizationDictionary.GeneralP)]
        [DynamicPropertyFilter(typeof (BoardFilterIsSp))]
        [PropertyOrder(300)]
        public BuildingTypeEnum BuildingType { get; set; }

        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.T11, Category = ElsLocalizationDictionary.GeneralP, ReadOnly = false)]
        [DynamicPropertyFilter(typeof (BoardFilterIsSp))]
        [PropertyOrder(301)]
        public SpBuildingT11 BuildingT11 { get; set; }

        [DynamicPropertyFilter(typeof(IsSpAndBuildingTypeFlatBoard))]
        [UgoProperty(DefValue = true)]
        [PropertyOrder(304)]
        [Property(Text = ElsLocalizationDictionary.IsFlatRealMode, Category = ElsLocalizationDictionary.GeneralP)]
        public bool IsFlatRealMode { get; set; } = true;

        [DynamicPropertyFilter(typeof(BoardFilterIsRtm))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.NtpKc, Category = ElsLocalizationDictionary.Ntp,
                  ReadOnly = false, Description = ElsLocalizationDictionary.NtpKcDescr)]
        public double NtpKc { get; set; } = -1;

        public string SchemaBlockName { get; } = "SCHEMA_BOARD_CONSUMER";

        /// <summary>
        /// Макс допустимый дисбаланс
        /// </summary>
        public double MaxPhaseAllowedDisbalance
        {
            // The allowed phase imbalance depends on the board's distribution role. Distribution
            // boards use the distribution-network limit, both kinds of lighting board use the
            // group-network limit, and supply boards and any other value fall back to the
            // supply-network limit.
            get
            {
                switch (BoardDistributionType)
                {
                    case BoardDistributionType.DISTRIBUTION_BOARD:
                        return VoltageData.MaxPhaseDisbalanceDistrNet;
                    case BoardDistributionType.SUPPLY_BOARD:
                        return VoltageData.MaxPhaseDisbalanceSupplyNet;
                    case BoardDistributionType.WORK_LIGHTNING_BOARD:
                    case BoardDistributionType.EMERGENCY_LIGHTNING_BOARD:
                        return VoltageData.MaxPhaseDisbalanceGroupNet;
                    default:
                        return VoltageData.MaxPhaseDisbalanceSupplyNet;
                }
            }
        }
        #endregion

        #region IConnNetObject
        EtConnGroupNet IConnNetObject.BuildConnNet()
        {
            // Building the connection net is handed to the control-cable master, which gets this
            // board as its source.
            return _scsControlCableMaster.BuildConnNet(this);
        }

        public event EventHandler<EventArgs> RebuildConnNet;
        #endregion

        /// <summary>
        ///     Список потребителей
        /// </summary>
        [PropertyOrder(302)]
        [UgoProperty(ItemType = typeof (ElConsumerDataWrp), PrpType = PropertyType.Items)]
        [Property(Text = PlatformLocalizationDictionary.Consumers, Category = PlatformLocalizationDictionary.Consumers,
                  Description = ElsLocalizationDictionary.ConsumerPrpSelDescr,
                  ItemType = typeof(ElConsumerDataWrp))]
        [Editor(typeof(ConsumerDataUgoCollectionEditor), typeof(UITypeEditor))]
        public ArrayList СonsumerList { get; set; }

        /// <summary>
        /// Коэффициент стоимости (в спецификации)
        /// </summary>
        [PropertyOrder(191)]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.KstPrp, ReadOnly = false, Category = PlatformLocalizationDictionary.Specification, ItemType = typeof(ElConsumerDataWrp))]
        public double Kst
        {
            get => _kst;
            // The cost coefficient has a lower bound: any value under 1 is stored as 1, so 0.5
            // becomes 1 while 1.5 is kept.
            set => _kst = value < 1 ? 1 : value;
        }

        private double _kst = 1;

        #region Supply Prp

        /// <summary>
        /// Распределяемая мощность
        /// </summary>
        [PropertyOrder(200)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(HasNotComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.BoardDistributionType,
                  Category = ElsLocalizationDictionary.BESN)]
        public BoardDistributionType BoardDistributionType
        {
            get => _boardDType;
            set
            {
                // The value is stored before anything else, so it changes whatever the later steps
                // do.
                _boardDType = value;

                // While the object is being deserialized, no question is asked and child feeders
                // are left alone.
                if (SerializationInProgress) return;

                // Outside loading, the user is asked whether to renumber feeders, with No as the
                // default answer. Only Yes pushes the new type to each ElFider returned by
                // GetChildren; the board's own value has already changed either way.
                if (CwPlatform.ResolveNotNull<IMessageBox>().Show(ElsLocalizationDictionary.AskRenumberFiders,
                        CaeProjectLocalizationDictionary.Question, MessageBoxButton.YesNo, MessageBoxImage.Question,
                        DialogResult.No) == DialogResult.Yes)
                {
                    GetChildren<ElFider>().ForEach((elFider) =>
                    {
                        elFider.ChangeBoardDistributionType(_boardDType);
                    });
                }
            }
        }

        /// <summary>
        /// Тип питания щита
        /// </summary>
        [PropertyOrder(201)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.BoardInputType, Category = ElsLocalizationDictionary.BESN)]
        public BoardInputType BoardInputType
        {
            // Derived from the input feeders, not stored. No input feeders, or none with a
            // connected upstream feeder, means a main board. Any input whose upstream feeder
            // belongs to a transformer makes it a transformer-fed main board, and otherwise it is
            // fed from another board. Example: two inputs, one without an upstream feeder and one
            // fed from a board, give SLAVE_BOARD.
            get
            {
                if (InputFiders.Count == 0
                    || InputFiders.All(fider => fider.GetFider() is null))
                {
                    return BoardInputType.MAIN_BOARD;
                }

                if (InputFiders.Any(fider => fider.GetFider() is not null
                    && fider.GetFider().MainAcadNodeOwner is ElTransformer))
                {
                    return BoardInputType.MAIN_BOARD_TRANSFORM;
                }
                
                return BoardInputType.SLAVE_BOARD;
            }
        }

        /// <summary>
        /// The interface exposes the calculation value, which uses the complex owner's input type
        /// when there is one.
        /// </summary>
        BoardInputType IShell.BoardInputType => BoardInputTypeForCalc;

        /// <summary>
        /// A board inside an ElComplexBoard takes the owner's input type; a standalone board uses
        /// its own derived value. IsMainShell and the two up-connection flags read this value.
        /// </summary>
        private BoardInputType BoardInputTypeForCalc =>
            (ComplexOwner as ElComplexBoard)?.BoardInputType ?? BoardInputType;

        /// <summary>
        /// Тип исполнения вводного узла (Тройным проводом, двойным)
        /// </summary>
        BoardInputDestination IShell.BoardInputDestination => BoardInputDestinationForCalc;

        /// <summary>
        /// Same owner-first rule for the input destination, which, together with a main-board input
        /// type, chooses between the transformer path and the cable-line path.
        /// </summary>
        private BoardInputDestination BoardInputDestinationForCalc =>
            (ComplexOwner as ElComplexBoard)?.BoardInputDestination ?? BoardInputDestination;


        /// <summary>
        /// Тип исполнения вводного узла (Тройным проводом, двойным)
        /// </summary>
        [PropertyOrder(202)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndInputTypeMainBoard))]
        [Property(Text = ElsLocalizationDictionary.BoardInputDestination, Category = ElsLocalizationDictionary.BESN)]
        public BoardInputDestination BoardInputDestination { get; set; }


        /// <summary>
        /// Является вводным щитом с трансформатором
        /// </summary>
        public bool IsTransformerUpConnection =>
            BoardInputTypeForCalc == BoardInputType.MAIN_BOARD
            && BoardInputDestinationForCalc == BoardInputDestination.TRANSFORMER;

        /// <summary>
        /// Является вводным щитом с кабельной линией
        /// </summary>
        public bool IsBoardUpConnection =>
            BoardInputTypeForCalc == BoardInputType.MAIN_BOARD
            && BoardInputDestinationForCalc == BoardInputDestination.BOARD;

        /// <summary>
        /// Идентификатор трансформатора питающего входной фидер
        /// </summary>
        [UgoProperty]
        public int TransformerDbId 
        { 
            get => _transformerDbId;
            // Setting the id loads the matching transformer record. Nothing happens when the
            // current transformer already has this id; the default id clears the transformer; any
            // other id is loaded from the transformer database.
            set
            {
                // With no transformer loaded this comparison is false, so even the default id
                // passes through and clears again.
                if (_usingTransformer?.DbId == value)
                {
                    return;
                }

                try
                {
                    if (value == DefaultTransformerDbId)
                    {
                        _usingTransformer = null;
                        return;
                    }

                    var db = _databaseProxyComponent.GetDb(typeof(DbElTransformer));
                    // A missing transformer database is reported by the guard before LoadObject is
                    // called.
                    Guard.ThrowIf.Variable.IsNull(db);
                    _usingTransformer = db!.LoadObject<DbElTransformer>(value, true);
                }
                finally
                {
                    // The id is stored in finally, so it is kept both when the default branch
                    // returns early and when loading throws. In the second case the exception
                    // still propagates and the previous transformer object stays cached.
                    _transformerDbId = value;
                }
            }
        }

        /// <summary>
        /// The transformer used in calculations is the complex owner's selection when the board
        /// belongs to one, otherwise this board's own.
        /// </summary>
        public DbElTransformer UsingTransformerForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard is null 
                    ? UsingTransformer 
                    : complexBoard.UsingTransformer;
            }
        }

        /// <summary>
        /// Трансформатор на входе (если вводной щит с одним фидером)
        /// </summary>
        [PropertyOrder(202)]
        [UgoProperty]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.BoardUp_ElTransformer,
                  Category = ElsLocalizationDictionary.BESN)]
        [Editor(typeof(DbEditorNewObjectNotFiltred), typeof(UITypeEditor))]
        [ResetValueMenuItemAttribute]
        public DbElTransformer UsingTransformer
        {
            get => _usingTransformer;
            // Assigning a transformer goes through TransformerDbId, so the record is reloaded from
            // the database by its id; null maps to the default id and clears the selection.
            set => TransformerDbId = value?.DbId ?? DefaultTransformerDbId;
        }

        /// <summary>
        /// Проводники от ввода до трансформатора (если вводной щит с одним фидером и трансформатор на входе)
        /// </summary>
        private List<ElWireWrapper> WiresToTransformerForCalc
        {
            // The wire runs come from the complex owner when there is one, otherwise from this
            // board's list.
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard is null
                    ? WiresToTransformer
                    : complexBoard.WiresToTransformer;
            }
        }

        /// <summary>
        /// Editable list of wire runs between the transformer and the board input. Each wrapper
        /// gives a wire, a length and a parallel count, and GetUpperSystemR and
        /// CalculateWireDeltaUUp read them.
        /// </summary>
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [PropertyOrder(208)]
        [Property(Text = ElsLocalizationDictionary.BoardUp_WiresToTransformer,
                  Category = ElsLocalizationDictionary.BESN,
                  ItemType = typeof(ElWireWrapper))]
        [UgoProperty(PrpType = PropertyType.Items, ItemType = typeof(ElWireWrapper))]
        [Editor(typeof(UgoCollectionEditor), typeof(UITypeEditor))]
        public List<ElWireWrapper> WiresToTransformer { get; set; }

        [UgoProperty]
        [Obsolete]
        public int UsingWireDbId { get; set; }

        [UgoProperty]
        [Obsolete]
        public double LengthToTransformer { get; set; }

        [Obsolete]
        [UgoProperty]
        public double ReactiveSystemUpResistance { get; set; }

        /// <summary>
        /// Returns the owner's computed system reactance when the board is inside an
        /// ElComplexBoard, and null otherwise. GetUpperSystemR uses whether a value is present as
        /// its test for a complex owner.
        /// </summary>
        private double? ComplexOwnerReactiveResistance()
        {
            var complexBoard = ComplexOwner as ElComplexBoard;
            return complexBoard?.CalculatedReactiveSystemUpResistance;
        }

        /// <summary>
        /// Resolves the system reactance for calculations: the owner's value when there is one,
        /// this board's own otherwise.
        /// </summary>
        public double CalculatedReactiveSystemUpResistanceForCalc
        {
            get
            {
                var rection = ComplexOwnerReactiveResistance();
                return rection is null ? 
                    CalculatedReactiveSystemUpResistance
                    : rection.GetValueOrDefault()
                    ;
            }
        }
        
        /// <summary>
        /// Номинальное напряжение обмотки ВН трансформатора
        /// </summary>
        [PropertyOrder(204)]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.BoardUp_VoltageOfHvWinding,
            Description = ElsLocalizationDictionary.BoardUp_VoltageOfHvWinding,
            Category = ElsLocalizationDictionary.BESN, ReadOnly = true)]
        public double RatedVoltageOfHvWinding => UsingTransformer?.DbHighVoltage ?? 0;

        /// <summary>
        /// Like the high-voltage value above, this is a read-only view of the selected transformer
        /// record and reads 0 when no transformer is chosen.
        /// </summary>
        [PropertyOrder(205)]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.BoardUp_VoltageOfLvWinding,
            Description = ElsLocalizationDictionary.BoardUp_VoltageOfLvWinding,
            Category = ElsLocalizationDictionary.BESN, ReadOnly = true)]
        public double RatedVoltageOfLvWinding => UsingTransformer?.DbLowVoltage ?? 0;

        /// <summary>
        /// The entered three-phase short-circuit current of the supply system; together with the
        /// two winding voltages it determines CalculatedReactiveSystemUpResistance.
        /// </summary>
        [UgoProperty]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [PropertyOrder(206)]
        [Property(Text = ElsLocalizationDictionary.BoardUp_ThreePhaseShortCircuitCurrent,
                  Description = ElsLocalizationDictionary.BoardUp_ThreePhaseShortCircuitCurrentDesc,
                  Category = ElsLocalizationDictionary.BESN)]
        public double ThreePhaseShortCircuitCurrent { get; set; }

        [PropertyOrder(207)]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.PropZ,
            Description = ElsLocalizationDictionary.PropZ,
            Category = ElsLocalizationDictionary.BESN, ReadOnly = true)]
        public double CalculatedReactiveSystemUpResistance
        {
            // Recomputed on each read by the conversion extension from the short-circuit current
            // and the HV and LV voltages. With no transformer selected, both voltages passed in
            // are 0.
            get { return this.ConvertCurrentToReactiveResistence(ThreePhaseShortCircuitCurrent, RatedVoltageOfHvWinding, RatedVoltageOfLvWinding); }
        }


        /// <summary>
        /// Each *ForCalc accessor below returns the complex owner's entered value when the board
        /// sits inside an ElComplexBoard, and falls back to this board's own property otherwise.
        /// GetUpperSystemR reads them on the cable-line path.
        /// </summary>
        public double SpecificActiveResistanceDirectSeqForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.SpecificActiveResistanceDirectSeq ?? SpecificActiveResistanceDirectSeq;
            }
        }
        /// <summary> 
        /// Удельное сопротивление питающей линии(если щит питается напрямую от системы)
        /// </summary>  
        [PropertyOrder(207)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndIsBoardUpConnection))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.DirectSequenceActiveResistance,
                  Description = ElsLocalizationDictionary.DirectSequenceActiveResistanceDesc,
                  Category = ElsLocalizationDictionary.BESN)]
        public double SpecificActiveResistanceDirectSeq { get; set; }


        public double SpecificReactanceDirectSeqForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.SpecificReactanceDirectSeq ?? SpecificReactanceDirectSeq;
            }
        }
        /// <summary> 
        /// Удельное сопротивление (если щит питается напрямую от системы)
        /// </summary>  
        [PropertyOrder(208)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndIsBoardUpConnection))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.DirectReactance, Description = ElsLocalizationDictionary.DirectReactanceDesc, Category = ElsLocalizationDictionary.BESN)]
        public double SpecificReactanceDirectSeq { get; set; }

        
        public double SpecificActiveResistanceNullSeqForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.SpecificActiveResistanceNullSeq ?? SpecificActiveResistanceNullSeq;
            }
        }
        /// <summary> 
        ///  Удельное сопротивление питающей линии нулевой последовательности (если щит питается напрямую от системы)
        /// </summary> 
        [PropertyOrder(209)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndIsBoardUpConnection))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.NullSequenceActiveResistance,
                  Description = ElsLocalizationDictionary.NullSequenceActiveResistanceDesc,
                  Category = ElsLocalizationDictionary.BESN)]
        public double SpecificActiveResistanceNullSeq { get; set; }

        public double SpecificReactanceNullSeqForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.SpecificReactanceNullSeq ?? SpecificReactanceNullSeq;
            }
        }
        /// <summary> 
        ///  Удельное реактивное сопротивлениелии нулевой последовательности (если щит питается напрямую от системы)
        /// </summary> 
        [PropertyOrder(210)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndIsBoardUpConnection))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.NullSequenceReactance,
                  Description = ElsLocalizationDictionary.NullSequenceReactanceDesc,
                  Category = ElsLocalizationDictionary.BESN)]
        public double SpecificReactanceNullSeq { get; set; }


        public double FullSpecificResistanceForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.FullSpecificResistance ?? FullSpecificResistance;
            }
        }
        /// <summary>
        /// Суммарное сопротивление участка связи с ЭС (если щит питается напрямую от системы)
        /// </summary>
        [PropertyOrder(211)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndIsBoardUpConnection))]
        [UgoProperty]
        [Property(Text = WireCommonLocalizationDictionary.SpecificResistance,
            Description = ElsLocalizationDictionary.FullSpecificResistance,
            Category = ElsLocalizationDictionary.BESN)]
        public double FullSpecificResistance { get; set; }

        /// <summary>
        /// The entered input drop, which GetUpWireDeltaU returns for every board that is not
        /// transformer-fed, again taken from the complex owner first.
        /// </summary>
        public double DeltaUForCalc
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.DeltaU ?? DeltaU;
            }
        }
        /// <summary>
        /// Падение напряжения в питающей линии (если щит питается напрямую от системы)
        /// </summary>
        [PropertyOrder(212)]
        [DynamicPropertyFilter(typeof(HasNotComplexOwnerAndIsBoardUpConnectionAndIsDeltaU))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.DeltaUUpPrp, Category = ElsLocalizationDictionary.BESN)]
        public double DeltaU { get; set; }

        /// <summary>
        /// Потери напряжения (факт)(если щит питается через трансформатор)
        /// </summary>
        [PropertyOrder(213)]
        [DynamicPropertyFilter(typeof (IsTransformerUpConnectionAndNotHasComplexOwner))]
        [Property(Text = ElsLocalizationDictionary.DeltaUUpCalculatedPrp, Category = ElsLocalizationDictionary.BESN, ReadOnly = true)]
        public double DeltaUCalculated
        {
            get
            {
                // Shows the largest computed drop among all input feeders, rounded to three
                // decimals: drops of 1.23456 and 0.9 give 1.235. With no input feeders it shows 0.
                // The manual addition is not included in this value.
                var deltaU = 0.0;
                foreach (var inFider in InputFiders)
                {
                    var tempDeltaU = CalculateWireDeltaUUp(inFider);
                    if (tempDeltaU > deltaU)
                        deltaU = tempDeltaU;
                }
                return Math.Round(deltaU, 3);
            }
        }

        /// <summary>
        /// Потери напряжения, заданные вручную, в дополнение к автоматическому расчету (если щит питается через трансформатор)
        /// </summary>
        [PropertyOrder(214)]
        [DynamicPropertyFilter(typeof(IsTransformerUpConnectionAndNotHasComplexOwner))]
        [UgoProperty]
        [Property(Text = ElsLocalizationDictionary.DeltaUAdditional, Category = ElsLocalizationDictionary.BESN)]
        public double DeltaUAdditional { get; set; }

        /// <summary>
        /// The manual extra drop for calculations, taken from the complex owner when there is one.
        /// </summary>
        private double DeltaUAdditionalForCalculations
        {
            get
            {
                var complexBoard = ComplexOwner as ElComplexBoard;
                return complexBoard?.DeltaUAdditional ?? DeltaUAdditional;
            }
        }

#endregion

        #region Prp

        /// <summary>
        /// Read from the settings provider on every access.
        /// </summary>
        public bool IsSp => ElSettingsProvider.IsSp;

        #endregion

        //---------------------------------------------------------------------

        #region Конструктор
        private readonly ISelectMarkableMaskService _selectMarkableMaskService;

        public const int Version = 34;
        
        private BoardDistributionType _boardDType;

        private int _transformerDbId;
        /// <summary>
        /// The id that stands for no transformer. TransformerDbId clears the cached record when it
        /// receives this id, and UsingTransformer maps null to it.
        /// </summary>
        private const int DefaultTransformerDbId =-1;
        /// <summary>
        /// The cached transformer record, loaded by the TransformerDbId setter and returned by
        /// UsingTransformer.
        /// </summary>
        private DbElTransformer _usingTransformer;

        /// <summary>
        /// Конструктор
        /// </summary>
        protected ElBaseBoard(IAcadNet net, IContainer container, ISelectMarkableMaskService selectMarkableMaskService
            ):
            base(net, container)
        {
            // The mask service is checked for null; the settings provider, bus builder,
            // control-cable master and database proxy are resolved from the container.
            Guard.ThrowIf.Argument.IsNull(selectMarkableMaskService, nameof(selectMarkableMaskService));
            _selectMarkableMaskService = selectMarkableMaskService;
            ElSettingsProvider = container.Resolve<IElSettingsProvider>();
            _shellBusBuilder = container.Resolve<IShellBusBuilder>();
            _scsControlCableMaster = container.Resolve<IScsControlCableMaster>();
            _databaseProxyComponent = container.Resolve<IDatabaseProxyComponent>();
            // The consumer and wire collections start empty rather than null, so consumer
            // expansion and the wire sums work on a new board.
            СonsumerList = new ArrayList();
            
            WiresToTransformer = new List<ElWireWrapper>();
            // A new board does not rename its contents and is marked as a slave object.
            IsRenamingContent = false;
            IsSlave = true;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        protected ElBaseBoard(IAcadNet net)
            : this(net: net,
                container: CwPlatform.ResolveNotNull<IContainer>(),
                selectMarkableMaskService: CwPlatform.ResolveNotNull<ISelectMarkableMaskService>())
        {

        }

        /// <summary>
        /// Конструктор
        /// </summary>
        protected ElBaseBoard(IAcadNet net, IContainer container)
            : this(net: net,
                container: container,
                selectMarkableMaskService: container.ResolveNotNull<ISelectMarkableMaskService>())
        {

        }
        #endregion

        #region Устаревшие Prp

        /// <summary>
        /// использовать IClippedProvider
        /// </summary>
        [Obsolete]
        [UgoProperty(DefValue = true)]
        public bool IsStretchPrp { get; set; } = true;


        /// <summary>
        /// Raw storage behind AdditionalCableLength; -1 is the default and is presented as null by
        /// that property.
        /// </summary>
        [UgoProperty(DefValue = -1.0)]
        protected double AdditionalCableLen { get; set; } = -1;

        #endregion

        #region IStretchableObject

        /// <summary>
        /// Sizes below 50 are reported as 0 and larger ones as they are: 40 gives 0, while 50 and
        /// 120 pass through unchanged.
        /// </summary>
        double IStretchObject.StretchSizeX
            => (BoardSizeX < 50) ? 0.0 : BoardSizeX;

        double IStretchObject.StretchSizeY
            => (BoardSizeY < 50) ? 0.0 : BoardSizeY;


        /// <summary>
        /// The base board reports 0 in both directions, so its stretch sizes stay 0 unless a
        /// derived board overrides these.
        /// </summary>
        protected virtual double BoardSizeX => 0;

        protected virtual double BoardSizeY => 0;

        #endregion IStretchableObject

        #region Mask

        /// <summary>
        /// Asks the mask service for the value of the given mask property of ElFider; a null answer
        /// becomes an empty string.
        /// </summary>
        private string SelectMask(string prp)
        {
            return (string)_selectMarkableMaskService.Select(typeof(ElFider), prp) ?? string.Empty;
        }

        #region Маска имени группы 
        /// <summary>
        /// Backing field for the input-feeder name mask; null or empty means that no mask has been
        /// set.
        /// </summary>
        private string _inFiderMask;

        [UgoProperty]
        public string InFiderMask
        {
            // A null or empty value is replaced by the localized default on the first read and
            // then cached, so assigning an empty string brings back the default on the next read.
            get
            {
                if (string.IsNullOrEmpty(_inFiderMask))
                {
                    _inFiderMask = ElsLocalizationDictionary.IN_fider.GetLocalizedString();
                }
                return _inFiderMask;
            }
            set { _inFiderMask = value; }
        }

        [Obsolete]
        [UgoProperty]
        public string InFiderName
        {
            // The obsolete name always reads null. Writing a non-empty value stores it into
            // InFiderMask with the localized wire prefixes appended; null or empty writes are
            // ignored.
            get=>null;
            set
            {
                if (!string.IsNullOrEmpty(value)) InFiderMask = value + WireCommonLocalizationDictionary.WirePrefixes.GetLocalizedString();
            }
        }

        /// <summary>
        /// Имя группы.
        /// </summary>
        [PropertyOrder(192)]
        [Property(Text = ElsLocalizationDictionary.InFiderName, EditorType = typeof(SelectObjectEditor<InFiderNamePrpSelector>),
            Category = ElsLocalizationDictionary.AdditionalElements)]
        public string InFiderNamePrp { get { return InFiderMask; }
            // Changing the mask through this editable property renumbers the groups right away;
            // setting InFiderMask directly does not renumber.
            set
            {
                InFiderMask = value;
                RenumberGroups(string.Empty);
            } }

        /// <summary>
        /// Runs the current mask through SelectMask and returns the result, which is an empty
        /// string when the service gives nothing.
        /// </summary>
        public string SelectInFiderNamePrp()
        {
            return SelectMask(InFiderNamePrp);
        }

        /// <summary>
        /// The secondary-feeder mask follows the same pattern as the input-feeder mask: lazy
        /// localized default, obsolete name mapping with the wire prefixes, and renumbering when
        /// edited through SecFiderNamePrp.
        /// </summary>
        private string _secFiderMask;

        [UgoProperty]
        public string SecFiderMask
        {
            get
            {
                if (string.IsNullOrEmpty(_secFiderMask))
                {
                    _secFiderMask = ElsLocalizationDictionary.SEC_fider.GetLocalizedString();
                }
                return _secFiderMask;
            }
            set { _secFiderMask = value; }
        }

        [Obsolete]
        [UgoProperty]
        public string SecFiderName
        {
            get => null;
            set
            {
                if (!string.IsNullOrEmpty(value)) SecFiderMask = value + WireCommonLocalizationDictionary.WirePrefixes.GetLocalizedString();
            }
        }

        [PropertyOrder(193)]
        [Property(Text = ElsLocalizationDictionary.SecFiderName, EditorType = typeof(SelectObjectEditor<SecFiderNamePrpSelector>),
            Category = ElsLocalizationDictionary.AdditionalElements)]
        public string SecFiderNamePrp
        {
            get { return SecFiderMask; }
            set
            {
                SecFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        public string SelectSecFiderNamePrp()
        {
            return SelectMask(SecFiderNamePrp);
        }

        /// <summary>
        /// The same lazy default, obsolete mapping and renumber-on-edit pattern, for the mask named
        /// AiFiderMask.
        /// </summary>
        private string _aiFiderMask;

        [UgoProperty]
        public string AiFiderMask
        {
            get
            {
                if (string.IsNullOrEmpty(_aiFiderMask))
                {
                    _aiFiderMask = ElsLocalizationDictionary.AI_fider.GetLocalizedString();
                }
                return _aiFiderMask;
            }
            set { _aiFiderMask = value; }
        }

        [Obsolete]
        [UgoProperty]
        public string AiFiderName
        { 
            get => null;
            set { if (!string.IsNullOrEmpty(value)) AiFiderMask = value + WireCommonLocalizationDictionary.WirePrefixes.GetLocalizedString(); }
        }

        [PropertyOrder(194)]
        [Property(Text = ElsLocalizationDictionary.AiFiderName, EditorType = typeof(SelectObjectEditor<AiFiderNamePrpSelector>),
            Category = ElsLocalizationDictionary.AdditionalElements)]
        public string AiFiderNamePrp
        {
            get { return AiFiderMask; }
            set
            {
                AiFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        public string SelectAiFiderNamePrp()
        {
            return SelectMask(AiFiderNamePrp);
        }

        /// <summary>
        /// Resolved once in the constructor; IsSp reads through it.
        /// </summary>
        public IElSettingsProvider ElSettingsProvider { get; }

        /// <summary>
        /// The output-feeder mask uses the same lazy default, obsolete mapping and renumber-on-edit
        /// pattern as the other feeder masks.
        /// </summary>
        private string _outFiderMask;

        [UgoProperty]
        public string OutFiderMask
        {
            get
            {
                if (string.IsNullOrEmpty(_outFiderMask))
                {
                    _outFiderMask = ElsLocalizationDictionary.AI_fider.GetLocalizedString();
                }
                return _outFiderMask;
            }
            set { _outFiderMask = value; }
        }

        [Obsolete]
        [UgoProperty]
        public string OutFiderName
        {
            get => null;
            set { if (!string.IsNullOrEmpty(value)) OutFiderMask = value + WireCommonLocalizationDictionary.WirePrefixes.GetLocalizedString(); }
        }

        [PropertyOrder(195)]
        [Property(Text = ElsLocalizationDictionary.OutFiderName, EditorType = typeof(SelectObjectEditor<OutFiderNamePrpSelector>),
            Category = ElsLocalizationDictionary.AdditionalElements)]
        public string OutFiderNamePrp
        {
            get { return OutFiderMask; }
            set
            {
                OutFiderMask = value;
                RenumberGroups(string.Empty);
            }
        }

        /// <summary>
        /// Services resolved in the constructor: the bus builder turns ShellFilling into ports, the
        /// control-cable master builds the connection net, and the database proxy supplies the
        /// transformer database.
        /// </summary>
        private readonly IShellBusBuilder _shellBusBuilder;
        private readonly IScsControlCableMaster _scsControlCableMaster;
        private readonly IDatabaseProxyComponent _databaseProxyComponent;

        public string SelectOutFiderNamePrp()
        {
            return SelectMask(OutFiderNamePrp);
        }
        #endregion Маска имени группы

        #endregion Mask
        #region CompareTo

        /// <summary>
        /// Сравнивает с другим объектом. 
        /// Если объекты имеют режим готовности ElIsReady и IsDoLinked = false , и имеют одинаковы id, считаю что они равны
        /// </summary>
        /// <param name="other"></param>
        /// <returns>0, если объект не является щитом, иначе результат сравнения щитов</returns>
        public override int CompareTo(object other)
        {
            // Objects that are not shells compare as equal (0); shells are handed to the
            // ShellComparer overload.
            var otherShell = other as IShell;
            return otherShell is null ? 0 : CompareTo(other: otherShell);
        }

        /// <summary>
        /// Сравнивает с другим щитом
        /// </summary>
        /// <param name="other">щит с которым сравнивают</param>
        /// <returns>
        ///     0 - если щиты равны
        ///     1 - если данный щит больше чем другой
        ///    -1 - если данный щит меньше чем другой
        ///     Применяется для теста снимания .NETным сериализатором клонов в копии модели.
        ///     Дело в том, что при дублировании в модель вставляются клоны от копий щита. 
        ///     И каждый из щитов в модели должен иметь такого же клона 
        ///     Если все свойства клона сравнивать не целесообразно или хлопотно, берем id и сравниваем, 
        /// </returns>
        public int CompareTo(IShell other)
        {
            // A new ShellComparer is created for each comparison.
            return new ShellComparer().Compare(this, other);
        }
        #endregion CompareTo
        #region Overrides
        /// <summary>
        /// Выдает наименование объекта
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns TitleName, which the Label setter keeps equal to the label.
            return TitleName;
        }

        /// <summary>
        /// Иконка
        /// </summary>
        public override System.Enum Image
        {
            get
            {
                return ElectricaImages.None;
            }
        }

        #endregion

        #region PersonalUtilityType
        /// <summary>
        /// Возвращает тип дополнительного оборудования
        /// </summary>
        public override Type PersonalUtilityType => typeof (ElBoardUtilitySet);
        #endregion


        #region IКапаемыйОбъект

        /// <summary>
        /// Добавочная длина Капа
        /// </summary>
        [Property(Text = ElsLocalizationDictionary.AdditionalCableLength,
                  Category = PlatformLocalizationDictionary.Calculation,
                  TypeConverter = typeof(AddLengthConverter),
                  HasResetMenuItem = true)]
        public double? AdditionalCableLength
        {
            get
            {
                // A negative stored length reads as null, so the default of -1 appears as no
                // additional length.
                return AdditionalCableLen < 0 ? (double?)null : AdditionalCableLen;
            }
            set
            {
                // Resetting to null stores the -1 default again.
                if (value.HasValue == false)
                {
                    AdditionalCableLen = -1;
                    return;
                }
                // Negative values are ignored and the previous length is kept: setting -3 after 5
                // leaves 5.
                if (value.Value < 0)
                {
                    return;

                }
                // Zero and positive values are stored as given.
                AdditionalCableLen = value.Value;
            }
        }


        #endregion IКапаемыйОбъект
    }
}
