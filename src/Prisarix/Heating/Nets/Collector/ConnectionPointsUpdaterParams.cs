using Prisarix.Guard;
using System.Collections.Generic;

namespace Prisarix.Heating.Nets.Collector
{
    /// <summary>
    /// Параметры для обновления точек подключения коллектора
    /// </summary>
    public struct ConnectionPointsUpdaterParams
    {
        /// <summary>
        /// Конструктор структуры
        /// </summary>
        public ConnectionPointsUpdaterParams(List<CollectorOutput> collectorOutputs,
            double distanceBetweenOutputs,
            int outputCount,
            int firstOutputIndex,
            double inputCpOffset,
            double firstOutputPosition )
        {
            // A null outlet list throws here; the other values are not checked.
            Guard.ThrowIf.Argument.IsNull(collectorOutputs, nameof(collectorOutputs));
            CollectorOutputs = collectorOutputs;
            DistanceBetweenOutputs = distanceBetweenOutputs;
            OutputCount = outputCount;
            FirstOutputIndex = firstOutputIndex;
            InputCpOffset = inputCpOffset;
            FirstOutputPosition = firstOutputPosition;
        }

        /// <summary>
        /// Выходы коллектора
        /// </summary>
        public List<CollectorOutput> CollectorOutputs { get; }

        /// <summary>
        /// Расстояние между выходами
        /// </summary>
        public double DistanceBetweenOutputs { get; }

        /// <summary>
        /// Количество выходов
        /// </summary>
        public int OutputCount { get; }

        /// <summary>
        /// Индекс первого выхода
        /// </summary>
        public int FirstOutputIndex { get; }

        /// <summary>
        /// Смещение входных кп
        /// </summary>
        public double InputCpOffset { get; }

        /// <summary>
        /// Позиция первого выходного кп
        /// </summary>
        public double FirstOutputPosition { get; }
    }
}
