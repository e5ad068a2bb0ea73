using Prisarix.CAE.Model.TableService;
using Prisarix.Extensions;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.OPS.GostTable
{
    /// <summary>
    /// Таблица расстояний между извещателями в зависимости от высоты помещения
    /// </summary>
    public class LinearTable : ArgValTable<double, LinearValue, LinearSensorRecord>, IOpsTable
    {
        /// <summary>
        /// Создает экземпляр таблицы
        /// </summary>
        public LinearTable(string fileName, string tableName, string tableDescription, OpsTableEnum tableType)
        {
            FileName = fileName;
            TableName = tableName;
            Description = tableDescription;
            TableType = tableType;
        }

        /// <summary>
        /// Вид таблицы
        /// </summary>
        public OpsTableEnum TableType { get; }

        /// <summary>
        /// Получение длины до дальней точки по высоте потолка
        /// </summary>
        /// <param name="arg">Высота помещения, м.</param>
        /// <returns>Дальняя точка.</returns>
        public override LinearValue GetValue(double arg)
        {
            // An empty table is reported separately from a height that lies outside every range.
            if (RecordList.Count == 0)
                throw new RecordNotFoundException(string.Format(OpsCoreLocalizationDictionary.LinTableIsEmptyMissingCalcParams.GetLocalizedString(), this), ToString());
            // Ranges are open below and closed above: with rows 0–3.5 and 3.5–6, height 3.5
            // matches the first row, and height 0 matches no row.
            foreach (var record in RecordList)
                if (arg > record.HeightFrom && arg <= record.HeightTo)
                    return CreateNewPair(record);
            throw new RecordNotFoundException(string.Format(OpsCoreLocalizationDictionary.LinTableHasNotCalcParams.GetLocalizedString(), this, arg.ToInvariantString()), ToString());
        }

        /// <summary>
        /// Copies only the two spacing values; the height bounds are left out of the result.
        /// </summary>
        private LinearValue CreateNewPair(LinearSensorRecord record)
        {
            return new LinearValue
            {
                BetweenSensors = record.BetweenSensors,
                BetweenSensorAndWall = record.BetweenSensorAndWall,
            };
        }
    }

    /// <summary>
    /// Исключение при отсутствии подходящей записи в таблице
    /// </summary>
    public sealed class RecordNotFoundException : System.Exception
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="msg">Сообщение об ошибке</param>
        public RecordNotFoundException(string msg) :
            base(msg)
        {
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="msg">Сообщение об ошибке</param>
        /// <param name="tableName">Имя таблицы</param>
        public RecordNotFoundException(string msg, string tableName) :
            base(msg)
        {
            // Carries the table's text so callers can name the table lacking parameters.
            TableName = tableName;
        }

        /// <summary>
        /// Имя таблицы
        /// </summary>
        public string TableName { get; }

    }
}
