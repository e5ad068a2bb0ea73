using System.Collections.Generic;

namespace Prisarix.CAE
{
    /// <summary>
    /// Интерфейс описывает менеджер добавления и сохранение оборудования в список величин, "утекающих с узла".
    /// </summary>
    public interface ICaeHeightManager
    {
        /// <summary>
        /// Добавляет значения в список.
        /// </summary>
        /// <param name="name">Значение.</param>
        /// <param name="descName">Описание.</param>
        /// <param name="defHeight">Высота, на которую "утекает" оборудование (объект) с узла.</param>
        void AddHeight(string name, object descName, double defHeight);

        /// <summary>
        /// Получает высоту по описанию. Если ничего не найдено - возвращает Null.
        /// </summary>
        /// <param name="deviceName">Описание оборудования</param>
        /// <returns> Возвращает запись о оборудовании <see cref="CaeDefHeightRecord"/>.
        /// Запись или Null, если ничего не нашлось </returns>
        CaeDefHeightRecord GetHeightRecord(string deviceName);

        /// <summary>
        /// Загружает списки из файла.
        /// </summary>
        void Load();

        /// <summary>
        /// Сохраняет данные в файл.
        /// </summary>
        void Save();

        /// <summary>
        /// Данные оборудований.
        /// </summary>
        List<CaeDefHeightRecord> Records { get; }
    }
}
