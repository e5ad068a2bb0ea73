using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Создание отчетов.
/// </summary>
public interface IAcadReportService
{
    /// <summary>
    /// Builds a report from the table and returns the native error code.
    /// </summary>
    ErrCode MakeReport(WsReportTable repTable);

    /// <summary>
    /// Tag and value lists are passed as parallel lists.
    /// </summary>
    ErrCode MakeReport(WsReportTable repTable, IReadOnlyList<string> tagList, IReadOnlyList<string> valList);

    /// <summary>
    /// Creates a new report document.
    /// </summary>
    IRpDocument MakeDocument();

    /// <summary>
    /// Returns the current report document.
    /// </summary>
    IRpDocument CurDocument();

    /// <summary>
    /// Получить стиль документа.
    /// </summary>
    /// <param name="docName">Имя документа.</param>
    /// <returns>Имя стиля.</returns>
    string GetTextStyle(string docName);

    /// <summary>
    /// Высота текста.
    /// </summary>
    /// <param name="name">Название.</param>
    /// <returns>Высота текста.</returns>
    double GetTextHeight(string name);

    /// <summary>
    /// Добавить стиль текста.
    /// </summary>
    /// <param name="docName">Имя документа.</param>
    /// <param name="docDescName">Описание имени документа.</param>
    /// <param name="textSize">Размер текста.</param>
    /// <returns>Код ошибки.</returns>
    ErrCode InsertTextStyle(string docName, string docDescName, double textSize);

    /// <summary>
    /// Загрузить информацию о стиле текста.
    /// </summary>
    /// <returns>Код ошибки.</returns>
    ErrCode LoadTextStyleInfo();

    /// <summary>
    /// Загрузить стили текста.
    /// </summary>
    /// <param name="textStyle">Стиль текста.</param>
    /// <returns>Код ошибки.</returns>
    ErrCode LoadTextStyleToCurrentDocument(string textStyle);

    /// <summary>
    /// Создать таблицу.
    /// </summary>
    /// <param name="tableFileName">Имя файла таблицы.</param>
    /// <param name="lists">Список строк.</param>
    /// <param name="scaleFactor">Коэффициент масштабирования.</param>
    /// <param name="header">Имя заголовка.</param>
    /// <returns>Код ошибки.</returns>
    ErrCode CreateTable(string tableFileName, IReadOnlyList<IReadOnlyList<string>> lists, double scaleFactor, string header = "");
}
