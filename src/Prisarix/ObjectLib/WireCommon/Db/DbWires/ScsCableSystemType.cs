using Prisarix.Data;
using System;

namespace Prisarix.ObjectLib.WireCommon.Db.DbWires
{
    /// <summary>
    /// Тип кабельной системы для рассчета тока
    /// </summary>
    [DataType(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.ТипыКабельныхСистем, Name = "ScsCableSystemType", Category = WireCommon.Db.Localization.WireCommonLocalizationDictionary.Кабельно_проводниковаяПродукция, ExceptApplication = new[] { Studio.ApplicationTypeEnum.Electrica })]
    [Serializable]
    public sealed class ScsCableSystemType : IDbIdProvider, Data.SpecExtraEquipmentEditor.INotSpecExtraEquipment
    {
        #region Поля
        // Starts empty, not null, so ToString never returns null unless null is assigned.
        private string _dbName = string.Empty;
        // -1 marks an object not yet loaded from or stored in the database.
        private int _dbId = -1;
        #endregion Поля

        #region Свойства
        /// <summary>
        /// Кабельная система
        /// </summary>
        [DataFieldPrimitive(Text = WireCommon.Db.Localization.WireCommonLocalizationDictionary.КабельнаяСистема, Main = true, HasResetMenuItem = true)]
        public string DbName { get { return _dbName; } set { _dbName = value; } }
        /// <summary>
        /// Целое число для хранения в базе, присваивается при загрузке из базы
        /// </summary>
        public int DbId { get { return _dbId; } set { _dbId = value; } }
        #endregion Свойства

        #region Методы

        /// <summary>
        /// Получить строковое представление типа кабеля
        /// </summary>
        /// <returns>Строковое представление типа кабеля</returns>
        public override string ToString()
        {
            // Shown as the display text in selection lists.
            return DbName;
        }
        #endregion Методы
    }
}
