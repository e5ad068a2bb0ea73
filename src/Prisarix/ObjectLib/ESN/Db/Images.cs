namespace Prisarix.ObjectLib.ESN.Db
{
    /// <summary>
    /// Перечисление иконок
    /// </summary>
    public enum Images
    {
        /// <summary>
        /// Коннектор
        /// </summary>
        connector,
        /// <summary>
        /// БД
        /// </summary>
        db,
        /// <summary>
        /// Компас
        /// </summary>
        compass,
        /// <summary>
        /// Ки из БД
        /// </summary>
        KiAndPm,
        /// <summary>
        /// Ки
        /// </summary>
        Ki,
        /// <summary>
        /// Pм
        /// </summary>
        Pm,
        /// <summary>
        /// Копирование параметров светильника
        /// </summary>
        CopyLightingParams,
        /// <summary>
        /// Изолинии
        /// </summary>
        Isolines,
        /// <summary>
        /// Серый квадрат редактора БД
        /// </summary>
        DbEditorSquareGrayImage,
        /// <summary>
        /// Идентификатор
        /// </summary>
        Identifier,
        /// <summary>
        /// Настройки
        /// </summary>
        Settings,

        // Members the callers name beyond the ones above.
        NewFile,
        Add_16x16,
        Copy16x16,
        DeleteLevel16x16,
        LumRoomDataKiCalc,
        LightingToPmbCopy,
        LumRoomDataMixedCalc,
        LumRoomDataPmCalc,
        CategoryCalc,
        AfrescoCalc
    }
}
