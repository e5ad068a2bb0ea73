using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Utils;

namespace Prisarix.IfcTools;

/// <summary>
/// Представляет собой параметры выбора файла для сохранения результата экспорта ifc
/// </summary>
public sealed class IfcGeneratorToFileOptionsQuery : IIfcGeneratorUserOptionsQuery
{
    private readonly IFileDialog _fileDialog;

    /// <summary>
    /// Конструктор по умолчанию.
    /// </summary>
    /// <param name="fileDialog">Файловый диалог.</param>
    public IfcGeneratorToFileOptionsQuery(IFileDialog fileDialog)
    {
        Guard.ThrowIf.Argument.IsNull(fileDialog, nameof(fileDialog));
        _fileDialog = fileDialog;
    }

    /// <inheritdoc/>
    public bool QueryOptions(IfcProjectInfo projectInfo)
    {
        // A cancelled dialog or an empty file name both count as declining, and FilePath keeps its
        // earlier value.
        if (!_fileDialog.ShowSaveDialog(out var fileName, out _, "IFC (*.ifc)|*.ifc", projectInfo.ProjectName, null)
              || string.IsNullOrEmpty(fileName))
        {
            return false;
        }

        FilePath = GetIfcFileName(fileName);

        // Deletes an existing file right away, before any export runs, so a later failure leaves
        // no file at the path.
        if (System.IO.File.Exists(FilePath))
        {
            System.IO.File.Delete(FilePath);
        }

        return true;
    }

    private static string GetIfcFileName(string path)
    {
        // The extension check ignores case, so "plan.IFC" is kept as is while "plan" becomes
        // "plan.ifc".
        if (!path.EndsWith(".ifc", System.StringComparison.OrdinalIgnoreCase))
        {
            path += ".ifc";
        }

        return path;
    }

    /// <summary>
    /// Путь к файлу, в котором будет сохранен результат генерации файла ifc.
    /// </summary>
    public string FilePath { get; private set; }
}
