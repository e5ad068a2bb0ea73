using Prisarix.CAE.Model.TableService;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    ///     Таблица с нагрузками
    /// </summary>
    public sealed class NoiseLevelReferenceTable : CaeColumnInfoTable<NoiseLevelReferenceRecord>, IOpsTable
    {
        /// <summary>
        ///     Создает экземпляр
        /// </summary>
        public NoiseLevelReferenceTable(string fileName, string tableName, string tableDescription) : base(fileName)
        {
            // Unlike the frequency table, names are not checked for null here.
            TableName = tableName;
            Description = tableDescription;
        }

        /// <summary>
        ///     Тип таблицы
        /// </summary>
        public OpsTableEnum TableType => OpsTableEnum.NOISE_LEVEL_REFERENCE;
    }
}
