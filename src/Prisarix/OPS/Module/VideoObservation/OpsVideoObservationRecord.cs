/*
 * Flattens one security camera into a report row: each property carries a table-field attribute
 * with a localization key as its column text. The constructor reads everything from an
 * IOpsSecurityCamera in one pass, so a record is a snapshot and does not follow later camera
 * changes. When the camera's database record is missing, the model and lens texts fall back to an
 * empty string or stay null, and numeric values are still copied.
 */
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;

namespace Prisarix.OPS.Module.VideoObservation
{
    /// <summary>
    /// The class-level attribute makes this type a schema table whose pattern items are
    /// OpsVideoObservationTablePatternTableItem.
    /// </summary>
    [OpsVideoObservationTable(Text = OpsCoreLocalizationDictionary.ЗаписьТаблицыОтчетаВидеонаблюдения)]
    public sealed class OpsVideoObservationRecord
    {
        #region Ctor

        /// <summary>
        /// camera must not be null, since its members are read without a check.
        /// </summary>
        public OpsVideoObservationRecord(IOpsSecurityCamera camera)
        {
            Position = camera.Marking;
            // A missing Db yields an empty model name instead of null.
            CameraModel = camera.Db?.DbName ?? string.Empty;
            // Unlike CameraModel, this stays null when Db or MatrixParameters is missing.
            if (camera.Db?.MatrixParameters != null) CameraMatrixFormat = camera.Db.MatrixParameters.DbName;
            CameraMatrixResolution = camera.Resolution;
            // When Db is null the nullable comparison is false, so the lens branch is tried next.
            // The integrated check wins even if an objective lens is also attached. If neither
            // branch runs, LensModel stays null.
            if (camera.Db?.CameraType == OpsCameraTypeEnum.Integrated)
            {
                LensModel = OpsCoreLocalizationDictionary.Встроен.GetLocalizedString();
            }
            else if(camera.ObjectiveLens != null)
            {
                // An attached lens without a database record gives an empty name.
                LensModel = camera.ObjectiveLens.Db?.DbName ?? string.Empty;
            }
            LensFocus = camera.FocalDistance;
            LensAngleHorizontal = camera.AlphaHorizontalAngle;
            // The cast makes this a floating-point division, so 2500 becomes 2.5 rather than being
            // truncated to 2.
            CalcCameraHeight = (double) camera.MountingHeightMm / 1000;
            CalcCameraAngle = camera.BetaAngle;
            CalcBlindZone = camera.NearestBorderDistance;
            CalcDistanceOfDetection = camera.DistanceOfDetection;
            CalcDistanceOfRecognition = camera.DistanceOfRecognition;
            CalcDistanceOfIdentification = camera.DistanceOfIdentification;
        }

        #endregion

        #region Props

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Поз__)]
        public string Position { get; set;}

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Видеокамера_Модель)]
        public string CameraModel { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Видеокамера_Матрица_формат_размер_Дм)]
        public string CameraMatrixFormat { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Видеокамера_РазрешениеМатрицы_ТВЛ)]
        public int CameraMatrixResolution { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Объектив_Модель)]
        public string LensModel { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Объектив_ФокусноеРасстояние_мм)]
        public double LensFocus { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.Объектив_УголГоризонтальный)]
        public double LensAngleHorizontal { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.РасчетЗоныОбзораВидеокамеры_ВысотаУстановкиКамеры_м)]
        public double CalcCameraHeight { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.РасчетЗоныОбзораВидеокамеры_УголНаклонаКамеры)]
        public double CalcCameraAngle { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.РасчетЗоныОбзораВидеокамеры_СлепаяЗона_м)]
        public double CalcBlindZone { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.РасчетЗоныОбзораВидеокамеры_ДистанцияОбнаружения_м)]
        public double CalcDistanceOfDetection { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.РасчетЗоныОбзораВидеокамеры_ДистанцияРаспознавания_м)]
        public double CalcDistanceOfRecognition { get; set; }

        [OpsVideoObservationTableField(Text = OpsCoreLocalizationDictionary.РасчетЗоныОбзораВидеокамеры_ДистанцияИдентификации_м)]
        public double CalcDistanceOfIdentification { get; set; }

        #endregion
    }
}
