using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// На потребитель.
    /// </summary>
    [ItemSerializable]
    public class SchemaConsumerLevel : SchemaColumnLevel
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public SchemaConsumerLevel() : base(SchemaLineType.ConsumerLevel.ToString())
        {
        }

        /// <summary>
        /// Длина проводки.
        /// </summary>
        public double WireLength { get; set; }
    }
}
