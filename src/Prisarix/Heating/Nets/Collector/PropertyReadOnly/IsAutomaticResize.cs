using Prisarix.Kit.Reflection;

namespace Prisarix.Heating.Nets.Collector.PropertyReadOnly
{
    /// <summary>
    /// Makes the dependent properties read-only while the collector resizes itself automatically.
    /// </summary>
    internal sealed class IsAutomaticResize : IReadOnlyPropertyProvider
    {
        #region Fields

        /// <summary>
        /// Объект
        /// </summary>
        private readonly ICollector _collector;

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор класса
        /// </summary>
        public IsAutomaticResize(ICollector collector)
        {
            _collector = collector;
        }

        #endregion

        #region IReadOnlyPropertyProvider implementation

        /// <summary>
        /// Свойство является доступным только для чтения
        /// </summary>
        public bool ReadOnly => _collector.AutoResize;

        #endregion
    }
}
