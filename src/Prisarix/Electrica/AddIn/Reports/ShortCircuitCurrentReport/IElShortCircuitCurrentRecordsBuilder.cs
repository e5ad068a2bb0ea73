/*
 * Contract that builds a read-only list of short circuit current records from one ElResistanceItem
 * under a KzCalcModeEnum mode.
 */
using System.Collections.Generic;
using Prisarix.Electrica.Module.ResistancePaths;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport;

public interface IElShortCircuitCurrentRecordsBuilder
{
	IReadOnlyList<ElShortCircuitCurrentRecord> BuildRecords(ElResistanceItem item, KzCalcModeEnum mode);
}
