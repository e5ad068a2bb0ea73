#region using

using System.IO;
using Prisarix.CAE.Report;
using static Prisarix.OS;
using Prisarix.Studio.Reflection;

#endregion

namespace Prisarix.CAE;

/// <summary>
///   Элемент документа шаблона спецификации.
/// </summary>
[ItemSerializable]
public class SpecPatternDocumentItem : CaeWordCadPatternDocumentItem
{
    /// <summary>
    ///   Конструктор.
    /// </summary>
    public SpecPatternDocumentItem()
    {
        // A3 pages with 20 rows on the first page and 20 on each following page.
        PageFormat = A3_420x297;
        PerStartPage = 20;
        PerNextPage = 20;
    }

    #region методы

    /// <summary>
    ///   Возвращает полный путь к файлу шаблона.
    /// </summary>
    /// <param name="fName">Имя файла (без пути)</param>
    /// <returns>Полный путь к файлу шаблона</returns>
    public override string GetDocTemplateFullPath(string fName)
    {
        // Templates are looked up in the folder of Specification.ConfigPath, so ConfigPath must be
        // set before this is called.
        string basePath = Path.GetFullPath(Path.GetDirectoryName(Specification.ConfigPath)!);
        return PathCombiner.Combine(basePath, fName);
    }

    #endregion
}
