using System.Collections.Generic;

namespace Prisarix.Electrica.Module.ResistancePaths
{
    /// <summary>
    /// Строит пути сопротивлений для отчёта о токах короткого замыкания.
    /// </summary>
    public interface IElResistancePathsService
    {
        /// <summary>
        /// Пути сопротивлений текущего проекта и режим расчёта токов КЗ, по которому они построены.
        /// </summary>
        IReadOnlyList<ElResistanceItem> BuildResistancePaths(out KzCalcModeEnum calcMode);
    }
}
