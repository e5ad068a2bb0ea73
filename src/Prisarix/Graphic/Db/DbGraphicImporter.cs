/*
 * Turns a model file into an IGraphicView, choosing a reader by file extension. ImportFromFile
 * sends .3ds, .ifc, .stp and .step files to importers that run directly on the calling thread. The
 * public IFC and STEP overloads that take a window run the same private importers inside a
 * cancellable progress dialog owned by that window and shown through the dialog stack. IFC and
 * STEP failures are caught, reported in a message box and turned into null.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Prisarix.Graphic.Interfaces;
using Prisarix.Graphic.Services;
using Prisarix.Platform.FormExtension;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Localization;
using Prisarix.Utils;

namespace Prisarix.Graphic.Db;

/// <summary>
/// Импорт графических данных из файла
/// </summary>
[Component()]
public sealed class DbGraphicImporter : IDbGraphicImporter
{
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// Инициализирует экземпляр класса <see cref="DbGraphicImporter"/>
    /// </summary>
    /// <param name="dialogStack">Персистентный контейнер, хранящий историю DialogResult</param>
    public DbGraphicImporter(IDialogStack dialogStack)
    {
        Guard.ThrowIf.Argument.IsNull(dialogStack);
        _dialogStack = dialogStack;
    }

    /// <summary>
    /// Импорт модели из файла
    /// </summary>
    /// <returns>Модель из файла</returns>
    public IGraphicView? ImportFromFile(string filePath)
    {
        // A nonexistent path returns null without showing any message.
        if (!File.Exists(filePath))
        {
            return null;
        }

        // Lowercased so ".STEP" and ".step" reach the same case; a missing or unlisted extension
        // gives null.
        var extension = Path.GetExtension(filePath).ToLower();

        // ReSharper disable once JoinDeclarationAndInitializer
        IGraphicView? graphicView;
        switch (extension)
        {
            case ".3ds":
                graphicView = Import3Ds(filePath);
                break;

            case ".ifc":
                graphicView = ImportIfc(filePath);
                break;

            case ".stp":
            case ".step":
                graphicView = ImportStep(filePath);
                break;

            default:
                graphicView = null;
                break;
        }

        return graphicView;
    }

    /// <summary>
    /// Импорт из IFC файла
    /// </summary>
    /// <param name="filePath">Путь к файлу</param>
    /// <param name="progressBarOwnerWindow">Владелец окна прогрессбара</param>
    /// <returns>Группа графических образов, считанная из файла</returns>
    public IGraphicView? ImportIfc(string filePath, Window progressBarOwnerWindow)
    {
        IGraphicView? graphicView = null;
        var title = PlatformLocalizationDictionary.ReadingFile.GetLocalizedString();
        var taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
        // The action receives the dialog's cancellation token, starts the import on the current
        // synchronization context's scheduler, then waits with that token; graphicView is set only
        // if the wait returns, otherwise null is returned.
        var progressBar = new ProgressBarWithCancel(_ =>
            {
                var task = Task.Factory.StartNew(() => { return ImportIfc(filePath); },
                                                     _, TaskCreationOptions.AttachedToParent, taskScheduler);
                task.Wait(_);
                graphicView = task.Result;
            }, title
        )
        { Owner= progressBarOwnerWindow };
        // The captured graphicView is returned once this call returns.
        progressBar.ShowDialogOnOwner(_dialogStack);

        return graphicView;
    }

    public IGraphicView? ImportIfcByTaskRun(string filePath, Window progressBarOwnerWindow)
    {
        var title = PlatformLocalizationDictionary.ReadingFile.GetLocalizedString();

        var externalProcess = new IfcGeometryExternalProcess(filePath);
        // Here the dialog runs the external process's GetGeometryModel, and the result is read
        // from that object's GraphicView afterwards instead of from a task.
        var progressBar = new ProgressBarWithCancel(externalProcess.GetGeometryModel, title)
        { Owner = progressBarOwnerWindow };
        progressBar.ShowDialogOnOwner(_dialogStack);

        return externalProcess.GraphicView;
    }

    [STAThread]
    private IGraphicView? ImportIfc(string filePath)
    {
        try
        {
            // The importer is disposed when the method leaves, whether it succeeds or throws.
            using var importer = new IfcImporter(filePath);
            var graphicView = new IfcImportService().Import(importer);

            return graphicView;
        }
        catch
        {
            var message = PrisarixGraphicLocalizationDictionary.FileNotNFCCompatible.GetLocalizedString();
            MessageBox.Show(PrisarixGraphicLocalizationDictionary.ChooseGraphicFile.GetLocalizedString(), message);

            return null;
        }
    }

    /// <summary>
    /// Импорт из STEP файла
    /// </summary>
    /// <param name="filePath">Путь к файлу</param>
    /// <param name="progressBarOwnerWindow">Владелец окна прогрессбара</param>
    /// <returns>Группа графических образов, считанная из файла</returns>
    public IGraphicView? ImportStep(string filePath, Window progressBarOwnerWindow)
    {
        IGraphicView? graphicView = null;
        var title = PlatformLocalizationDictionary.ReadingFile.GetLocalizedString();
        var taskSheduler = TaskScheduler.FromCurrentSynchronizationContext();
        // Same flow as the IFC overload, calling the private STEP importer instead.
        var progressBar = new ProgressBarWithCancel(_ =>
            {
                var task = Task.Factory.StartNew(() => { return ImportStep(filePath); },
                                                         _, TaskCreationOptions.AttachedToParent, taskSheduler);
                task.Wait(_);
                graphicView = task.Result;
            }, title
        )
        { Owner = progressBarOwnerWindow };
        progressBar.ShowDialogOnOwner(_dialogStack);

        return graphicView;
    }

    [STAThread]
    private IGraphicView? ImportStep(string filePath)
    {
        try
        {
            return new StepImporterService().Import(filePath);
        }
        catch
        {
            var message = PrisarixGraphicLocalizationDictionary.FileNotSTPCompatible.GetLocalizedString();
            MessageBox.Show(PrisarixGraphicLocalizationDictionary.ChooseGraphicFile.GetLocalizedString(), message);

            return null;
        }
    }

    public IGraphicView? Import3Ds(string filePath)
    {
        // Unlike the IFC and STEP paths, no exception is caught here, so read errors reach the
        // caller.
        var graphicFile = GraphicImportService.LoadFrom3DsFile(filePath);
        
        return graphicFile;
    }
}
