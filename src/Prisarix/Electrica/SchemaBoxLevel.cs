using Prisarix.Studio.Reflection;

namespace Prisarix.Electrica
{
    /// <summary>
    /// На шкаф.
    /// </summary>
    [ItemSerializable]
    public class SchemaBoxLevel : SchemaColumnLevel
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        public SchemaBoxLevel() : base(SchemaLineType.BoxLevel.ToString())
        {
        }
    }
}
