using Prisarix.ASU.Assistant;
using Prisarix.ASU.Bridge.Contract;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Report.Specification.BuildingModel;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.AiBridge;

/// <summary>
/// Прочее оборудование спецификации. Оно хранится в файле рядом со спецификацией
/// (<see cref="SpecExtraEquipment"/>). Если файл занят evviVel или закрыт для записи, запись
/// отвергается с <see cref="ToolFailure"/>.
/// </summary>
[Component(typeof(ISpecificationExtras))]
public sealed class CadSpecificationExtras : ISpecificationExtras
{
    private readonly ICaeApplication _caeApplication;

    private readonly IDatabaseProxyComponent _databaseProxy;

    /// <summary>Собирает компонент из приложения и прокси базы данных.</summary>
    public CadSpecificationExtras(ICaeApplication caeApplication, IDatabaseProxyComponent databaseProxy)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication);
        Guard.ThrowIf.Argument.IsNull(databaseProxy);

        _caeApplication = caeApplication;
        _databaseProxy = databaseProxy;
    }

    /// <summary>
    /// Документ спецификации проекта. Без системы это общий документ, для системы — её файл.
    /// Возвращает <c>null</c>, если проект не открыт, не сохранён или спецификации в нём нет.
    /// </summary>
    public SpecificationDocument? DocumentOf(AsuProjectModel model, DbAsuSystemElement? element)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        IProject? project = _caeApplication.CurProject;

        // Only a top-level specification document counts; one whose parent is itself a document is
        // skipped, so a nested specification is never picked as the folder.
        IDocument? specificationDocument = project?.Documents.OfType<IDocument>().FirstOrDefault(
            document => ((IObjectProvider<object?>)document).Object?.GetType() == typeof(Specification) && document.Parent is not IDocument);

        // The project is checked after the query because the query already tolerates a null
        // project through the conditional access.
        if (project is null || string.IsNullOrEmpty(project.Path) || specificationDocument is null)
        {
            return null;
        }

        // The document path is treated as a folder; with no system it is also the file the extras
        // attach to.
        string folder = specificationDocument.Path;

        // The indexer throws if the element is not among the system roots or their children, so
        // the element must come from the same model.
        string file = element is null
            ? folder
            : SpecificationFileNames.PathOf(
                folder,
                SpecificationFileNames.OfTree(model.Systems.Roots, model.Systems.TitleOf, model.Systems.ChildrenOf)[element]);

        return new SpecificationDocument(Path.GetFileNameWithoutExtension(file), SpecificationExtrasFile.FileOf(project.Path, file));
    }

    /// <summary>
    /// Прочее оборудование, записанное для документа. Записи, которые не ведут к объекту базы
    /// данных, пропускаются.
    /// </summary>
    public ImmutableArray<ExtraEquipment> Read(SpecificationDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        ImmutableArray<ExtraEquipment>.Builder items = ImmutableArray.CreateBuilder<ExtraEquipment>();

        // A null result from the reader is treated as no extras, so a missing file yields an empty
        // array.
        foreach ((IDataObject dataObject, int quantity) in new SpecExtraEquipment().GetExtraEquipment(document.File, ProjectDatabase()) ??
            new Dictionary<IDataObject, int>())
        {
            // Records whose object is not a database object are dropped silently, so a write after
            // a read may hold fewer items.
            if (dataObject.Object is IDbObject dbObject)
            {
                items.Add(new ExtraEquipment(dataObject.DataTypedSource.Name, dbObject, quantity));
            }
        }

        return items.ToImmutable();
    }

    /// <summary>
    /// Записывает прочее оборудование документа. Каждая позиция должна найтись в базе данных
    /// проекта по <see cref="IDbIdProvider.DbId"/>.
    /// </summary>
    public void Write(SpecificationDocument document, ImmutableArray<ExtraEquipment> items)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        IDataSource source = ProjectDatabase();
        // Add throws on a duplicate key, so two items that resolve to the same database object
        // fail the whole write before any file is touched.
        Dictionary<IDataObject, int> recorded = [];

        foreach (ExtraEquipment item in items)
        {
            // A missing table or record stops the write with nothing written, keeping the file all
            // or nothing on lookup.
            if (source.DataTypedSources[item.Table]?.GetDataObject(item.Record.DbId) is not { } dataObject)
            {
                throw new InvalidOperationException($"The project's database holds no {item.Ref}");
            }

            recorded.Add(dataObject, item.Quantity);
        }

        try
        {
            new SpecExtraEquipment().SetExtraEquipment(document.File, recorded);
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            throw Refused(document, exception);
        }
    }

    /// <summary>
    /// Проверяет, что файл оборудования можно записать. Существующий файл открывается без
    /// совместного доступа. Отсутствующий файл создаётся и сразу удаляется.
    /// </summary>
    public void EnsureWritable(SpecificationDocument document)
    {
        Guard.ThrowIf.Argument.IsNull(document);

        try
        {
            // A file held open by another process makes the exclusive open throw, which is how a
            // busy file is detected.
            FileStream stream = File.Exists(document.File)
                ? new FileStream(document.File, FileMode.Open, FileAccess.ReadWrite, FileShare.None)
                : new FileStream(document.File, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose);

            using (stream)
            {
            }
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException)
        {
            throw Refused(document, exception);
        }
    }

    /// <summary>Отказ в записи файла оборудования.</summary>
    private static ToolFailure Refused(SpecificationDocument document, Exception exception) =>
        new("refused", $"evviVel cannot write {document.File}: {exception.Message}");

    /// <summary>База данных проекта. Если её нет, это ошибка.</summary>
    private IDataSource ProjectDatabase() =>
        _databaseProxy.GetDb(typeof(DbAsuSystemElement)) ??
        throw new InvalidOperationException("The project has no database of ASU");
}
