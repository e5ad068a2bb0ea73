/*
 * Verifies that every wire used in the net has positive resistance data in the wire database.
 * WireCollector gathers the used wires keyed by int. CheckUsedWires then tests, for each wire, the
 * loop impedance Zr and the positive- and zero-sequence R and X values. Each value that is zero or
 * negative produces its own database-linked error through AddError.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Data;
using Prisarix.Electrica.Localization;
using Prisarix.ObjectLib.WireCommon.Db.DbWires;
using Prisarix.Platform.Localization;

namespace Prisarix.Electrica.CheckService;

/// <summary>
/// Проверка что в бд все паарметры провода установлены в соотвествии с сопротивлениями
/// </summary>
public sealed class ElCheckWireDbId : CaeBaseCheck
{
    public ElCheckWireDbId(IAcadNet net) : base(net)
    {
        Text = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.УстановкаСопротивленийВБД);
        NameOfCheck = LocalizationManagerExtension.GetLocalizedString(
            ElectricaCoreLocalizationDictionary.ПроверкаУстановкиСопротивленийВБДИспользуемыхКабелей);
    }

    protected override void Check()
    {
        // The collector is created anew from the current net on each run.
        CheckUsedWires(new WireCollector(AcadNet).WireDic);
    }

    /// <summary>
    /// Проверка установки активного и реактивного сопротивления во всех использумеых кабелей
    /// </summary>
    private void CheckUsedWires(IDictionary<int, ElWire> wireDic)
    {
        foreach (var wire in wireDic.Values)
        {
            // errorMsg also serves as a flag: it stays empty only when none of the five tests
            // below fire.
            string errorMsg = string.Empty;

            #region CheckWirSopPhase

            // The five tests are independent, so one wire can add up to five errors and raise
            // CountErrorObject by that many. For example, a wire with R0 = 0 and X0 = -1 adds two
            // errors and no success.
            if (wire.Zr <= 0)
            {
                errorMsg =
                    string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__ПолноеУдельноеСопротивлениеПетлиФаза_нольИмеетНедопустимоеЗначение_должноБытьБольшеНуля_
                            .GetLocalizedString(), wire.DbName);
                AddError(errorMsg, wire.DbId);
            }

            if (wire.R1 <= 0)
            {
                errorMsg =
                    string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__УдельноеАктивноеСопротивлениеПрямойПоследовательностиИмеетНедопустимоеЗначение_должноБытьБольшеНуля_
                            .GetLocalizedString(), wire.DbName);
                AddError(errorMsg, wire.DbId);
            }

            if (wire.X1 <= 0)
            {
                errorMsg =
                    string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__УдельноеРеактивноеСопротивлениеПрямойПоследовательностиИмеетНедопустимоеЗначение_должноБытьБольшеНуля_
                            .GetLocalizedString(), wire.DbName);
                AddError(errorMsg, wire.DbId);
            }

            if (wire.R0 <= 0)
            {
                errorMsg =
                    string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__УдельноеАктивноеСопротивлениеНулевойПоследовательностиИмеетНедопустимоеЗначение_должноБытьБольшеНуля_
                            .GetLocalizedString(), wire.DbName);
                AddError(errorMsg, wire.DbId);
            }

            if (wire.X0 <= 0)
            {
                errorMsg =
                    string.Format(
                        ElectricaCoreLocalizationDictionary.УПровода__0__УдельноеРеактивноеСопротивлениеНулевойПоследовательностиИмеетНедопустимоеЗначение_должноБытьБольшеНуля_
                            .GetLocalizedString(), wire.DbName);
                AddError(errorMsg, wire.DbId);
            }

            #endregion

            // A wire counts as a success only when all five values are above zero.
            if (string.IsNullOrEmpty(errorMsg)) CountSuccObject++;
        }
    }

    /// <summary>
    /// Добавление ошибки на проверку
    /// </summary>
    private void AddError(string errorMsg, int dbId)
    {
        // The error points at the database record through DbId and the ElWire type rather than at
        // a drawing object, so no AddErrorObj call is made.
        CaeCheckErrorObj errorCao = new(errorMsg) { DataBaseErrorObjectId = dbId, DataObjType = typeof(ElWire) };
        ErrorList.Add(errorCao);
        CountErrorObject++;
    }
}
