/*
 * Represents one element of an electrical schema: an EtConnNetItem node, the wires on its free
 * sides, and string values for the schema's consumer and breaker columns. Position mark, supply
 * object, room and building info are recomputed from ElementNode on each read. The Consumer_ and
 * breaker strings stay empty or null until FillSchemaNetElementValues copies them from the node's
 * consumer or fider object. Numbers are stored as text formatted by DoubleParser.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Electrica;
using Prisarix.Et;
using Prisarix.Extensions;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.Reflection;
using Prisarix.SCS;
using DbFider = Prisarix.ObjectLib.WireCommon.Db.DbFider;

namespace Prisarix.ObjectLib.ESN;

/// <summary>
/// Класс элемент схемы
/// </summary>
public sealed class SchemaElement : ISchemaNetElementValues
{
    private string _positionMark;
    /// <summary>
    /// Backing field of PowerAssemblyType.
    /// </summary>
    public string _powerAssemblyType;
    /// <summary>
    /// Ток срабатывания электромагнитного расцепителя (в выходном автомате).
    /// </summary>
    public string _electromagneticChuckIStart;
    /// <summary>
    /// Тип элемента схемы
    /// </summary>
    public SchemaElementType ElementType { get; set; }

    /// <summary>
    /// Позиционное обозначение на схеме.
    /// </summary>
    public string PositionMark
    {
        // Every read refreshes the field through FillPositionMark, so a value assigned through the
        // setter is replaced on the next read.
        get
        {
            FillPositionMark();
            return _positionMark;
        }
        set => _positionMark = value;
    }

    /// <summary>
    /// Получатель (потребить) элемента монтажного проекта.
    /// </summary>
    public EtConnNetItem? ElementNode { get; set; }

    private void FillPositionMark()
    {
        if (ElementNode == null)
        {
            _positionMark = "-";
            return;
        }

        _positionMark = ElementNode.PositionMarking;
    }

    /// <summary>
    /// Исходный объект.
    /// </summary>
    public string SupplyObject
    {
        // Checks in order: empty without a node. For an ElGroupCaseDevice that has wires, the
        // first wire's SupplyObject. Otherwise a non-empty TePosition of an ITeInfoMark item, then
        // the Marking of an ILabeledObject item, and empty otherwise.
        get
        {
            if (ElementNode == null)
                return string.Empty;

            if (ElementNode is ElGroupCaseDevice && Wires.Count > 0)
                return Wires[0].SupplyObject;

            var teInfoMark = ElementNode.ItemObject as ITeInfoMark;
            if (!string.IsNullOrEmpty(teInfoMark?.TePosition))
                return teInfoMark!.TePosition;

            if (ElementNode.ItemObject is ILabeledObject labeledObject)
                return labeledObject.Marking;

            return string.Empty;
        }
    }

    /// <summary>
    /// An IRoomSlave item is cast to IPortSlave, so such items must implement both. Its owner is
    /// returned when it is a RoomContour. Otherwise the result falls back to the RoomObj of
    /// ElementBuildingInfo, and is null if that is not a RoomContour.
    /// </summary>
    public RoomContour? ElementRoom
    {
        get
        {
            var roomSlave = ElementNode?.ItemObject;
            if (roomSlave is IRoomSlave elR)
            {
                var room = ((IPortSlave)elR).SlaveOwner;
                if (room is RoomContour roomObj)
                    return roomObj;
            }

            return ElementBuildingInfo?.RoomObj as RoomContour;
        }
    }

    /// <summary>
    /// Looks for the building info mark on the item object, then on the property object, then on
    /// the item's MainAcadNodeOwner when the item is an IAcadObject. It returns null if none of
    /// them carries one.
    /// </summary>
    public Prisarix.CAE.Module.BuildingModel.RoomServices.IBuildingInfoMark? ElementBuildingInfo
    {
        get
        {
            if (ElementNode == null)
                return null;
            if (ElementNode.ItemObject is Prisarix.CAE.Module.BuildingModel.RoomServices.IBuildingInfoMark rm)
                return rm;
            if (ElementNode.PropertyObject is
                Prisarix.CAE.Module.BuildingModel.RoomServices.IBuildingInfoMark rmp)
                return rmp;

            if (ElementNode.ItemObject is not IAcadObject item)
            {
                return null;
            }

            if (item.MainAcadNodeOwner is
                Prisarix.CAE.Module.BuildingModel.RoomServices.IBuildingInfoMark rmo1)
                return rmo1;
            return null;
        }
    }

    /// <summary>
    /// Подготавливается для случая, когда у схемы основной объект - группа
    /// </summary>
    public void FillSchemaNetElementValues()
    {
        // The consumer and fider checks are separate ifs, so an item matching both types would get
        // both sets of values. The fider branch runs second.
        if (ElementNode?.ItemObject != null)
        {
            if (ElementNode.ItemObject is ElConsumer elc1)
            {
                Consumer_Type = elc1.ConsumerType;

                Consumer_Series = elc1.ConsumerSeries;

                // Accumulators for the sums over all consumer data; cosPhi stays 1.0 when there is
                // no data.
                var pnom = 0.0;
                var itogIstart = 0.0;
                var itogInom = 0.0;
                var cosPhi = 1.0;

                var consumerData = elc1.GetConsumerData();
                foreach (var curConsumerData in consumerData)
                {
                    curConsumerData.CalcConsumerInom();
                    pnom += curConsumerData.Pnom;
                    itogInom += curConsumerData.Inom;
                    // Each item adds the larger of its Inom and Istart to the start-current sum.
                    // For items (Inom 5, Istart 20) and (Inom 3, Istart 0), itogInom is 8 and
                    // itogIstart is 23.
                    if (curConsumerData.Inom >= curConsumerData.Istart)
                        itogIstart += curConsumerData.Inom;
                    else
                        itogIstart += curConsumerData.Istart;

                    // Only the last item's CosPhi is kept.
                    cosPhi = curConsumerData.CosPhi;
                }

                Consumer_Power = DoubleParser.ToString(pnom);
                Consumer_Name = elc1.ConsumerName;
                Consumer_Position = elc1.ConsumerLabel;

                Consumer_Iinst = DoubleParser.ToString(Math.Round(itogInom, 2));
                Consumer_CosInst = DoubleParser.ToString(Math.Round(cosPhi, 2));
                // The start current is written only when its sum exceeds the nominal sum. In the
                // example, 23 > 8 writes 23. When no Istart exceeds its Inom the two sums are
                // equal and the field is left empty.
                Consumer_Istart = itogIstart > itogInom ? DoubleParser.ToString(Math.Round(itogIstart, 2)) : string.Empty;
                Consumer_Phase_ABC = EnumManager.GetStringValue(elc1.PhaseVal);
                Consumer_Phase_L = GetConsumerPhaseL(elc1.PhaseVal);
            }

            // Когда у схемы объект - фидер
            if (ElementNode.ItemObject is ElFider { } fider1)
            {
                var fider = fider1;
                IElSupplyObject? el = fider1;

                // Ground-input fiders require a non-null MainOwner. The name comes from
                // ShellComment when the owner is an IShell, otherwise from its TitleName.
                if (fider.FiderType == DbFider.FiderTypeEnum.IntoGround)
                {
                    Consumer_Name = fider.MainOwner is IShell shell
                        ? shell.ShellComment
                        : fider.MainOwner!.TitleName;
                    Consumer_Input = fider.GroupFiderName;
                    Consumer_Position = fider.MainOwner!.TitleName;

                    Consumer_Type = string.Empty;

                    if (fider.IsSafeFuse)
                        Consumer_Type = fider.SafeFuse!.Db.DbName;
                    // The automat check runs after the fuse check, so when both are set the
                    // automat's DbName wins.
                    if (fider.IsSafeAutomat)
                        Consumer_Type = fider.SafeAutomat!.Db.DbName;

                    // Power is written only when IcalcDp is present, rounded to one decimal.
                    if (el?.CalcResult?.IcalcDp != null)
                        Consumer_Power = DoubleParser.ToString(Math.Round(el.CalcResult.Pcalc, 1));
                }
                else if (fider.IsSafeAutomat)
                {
                    CircuitBreakerType = fider.SafeAutomat!.Db.DbName;

                    if (el?.CalcResult?.IcalcDp != null)
                        INom = DoubleParser.ToString(Math.Round(el.CalcResult.Icalc, 1));

                    // Writes the backing field of ElectromagneticChuckIStart directly.
                    _electromagneticChuckIStart =
                        DoubleParser.ToString(fider.UnlinkCurrent);

                    ElectromagneticChuckINom =
                        DoubleParser.ToString(fider.SafeAutomat.Db.NominalCur);
                }

                // Phase values are set for every fider, whichever branch above ran.
                Consumer_Phase_ABC = EnumManager.GetStringValue(fider.PhaseVal);
                Consumer_Phase_L = GetConsumerPhaseL(fider.PhaseVal);
            }
        }
    }

    /// <summary>
    /// Определяет тип подключения.
    /// </summary>
    /// <param name="phaseVal">Фаза.</param>
    private string GetConsumerPhaseL(ElPhaseEnum phaseVal)
    {
        // Only the AC phase maps to "LLL"; every other value gives "L".
        if (phaseVal == ElPhaseEnum.AC)
            return "LLL";

        return "L";
    }

    public string PowerAssemblyType
    {
        get => _powerAssemblyType;
        set => _powerAssemblyType = value;
    }

    public string BuildingBlockMark { get; set; }

    /// <summary>
    /// Список соединений, смонтированных на свободных сторонах компонента.
    /// </summary>
    public List<SchemaWire> Wires { get; } = new();


    #region ISchemaNetElementValues ──────────────────────────────────────

    public string Consumer_Type { get; set; } = string.Empty;

    public string Consumer_Series { get; set; } = string.Empty;

    public string Consumer_Power { get; set; } = string.Empty;

    public string Consumer_Name { get; set; } = string.Empty;

    public string Consumer_Input { get; set; } = string.Empty;

    public string Consumer_Iinst { get; set; } = string.Empty;

    public string Consumer_Istart { get; set; } = string.Empty;

    public string Consumer_CosInst{ get; set; } = string.Empty;

    public string Consumer_Position { get; set; } = string.Empty;

    public string Consumer_Phase_ABC { get; set; } = string.Empty;

    public string Consumer_Phase_L { get; set; } = string.Empty;

    /// <summary>
    /// This and the breaker properties below have no initializer and stay null unless set by the
    /// automat branch or by a caller.
    /// </summary>
    public string INom { get; set; }

    public string CircuitBreakerType { get; set; }

    /// <summary>
    /// Номинальный ток автомата
    /// </summary>
    public string ElectromagneticChuckINom { get; set; }

    /// <summary>
    /// Ток срабатывания электромагнитного расцепителя
    /// </summary>
    public string ElectromagneticChuckIStart {
        // Shares its field with the public _electromagneticChuckIStart, so writes through either
        // are seen by both.
        get => _electromagneticChuckIStart;
        set => _electromagneticChuckIStart=value;
        
    }

    public string ThermalReleaseDeviceINom { get; set; }

    public string SwitchingUnitType { get; set; }

    #endregion ───────────────────────────────────────────────────────────
}
