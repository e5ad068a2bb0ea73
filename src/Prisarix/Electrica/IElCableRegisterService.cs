/*
 * Declares building the cable register as a list of ElCableDicRecordBase records.
 */
using System.Collections.Generic;
using Prisarix.Electrica.Reports;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;

namespace Prisarix.Electrica;

/// <summary>
/// Интерфейс сервиса составления реестра Кабелей
/// </summary>
public interface IElCableRegisterService
{
    /// <summary>
    /// Takes the cable support flags and whether identical supports are merged.
    /// </summary>
    List<ElCableDicRecordBase> BuildCableRegister(
        ScsCanalTypeFlaggedEnum showCableSupports,
        bool aggregateSameCabelSupports);
}
