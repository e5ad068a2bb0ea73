using System.Collections.Generic;
using System.IO;
using Prisarix.ModuleBase;
using static Prisarix.OS;
using Prisarix.Platform.Project;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

[Component]
public sealed class CaeServiceSettingsManager : CwComponent, ICaeServiceSettingsManager, IProjectInfo
{
    /// <summary>
    /// Static, so every instance shares the registered services. Duplicates are not filtered.
    /// </summary>
    private static readonly List<ProjectServiceData> Service = new List<ProjectServiceData>();
    private bool _IsLoaded;

    public override void Initialize()
    {
        ProjectInfoService.SetPropjectInfo(this);
    }

    /// <summary>
    /// Проект открыт
    /// </summary>
    public bool IsProjectOpened { get; private set; }

    /// <summary>
    /// Путь к файлу настроек проекта
    /// </summary>
    public string ProjectSettingsPath { get; private set; }

    /// <summary>
    /// Добавляет сервис(идентифиую по пути и имени файла)
    /// </summary>
    /// <param name="srv">Сервис</param>
    /// <param name="globalPath">Глобальный путь к файлу установок(без учета свойств открытого и закрытого проекта)</param>
    /// <param name="fileName">Тмя файла установок</param>
    /// <param name="onlyGlobalSettings">Данные вне зависимости от открытия проекта о хранятся в общем каталоге</param>
    public void AddService(IAppProjectService srv, string globalPath, string fileName, bool onlyGlobalSettings = false)
    {
        var projectServiceData = new ProjectServiceData
        {
            ProjectService = srv,
            FileName = fileName,
            GlobalPath = globalPath,
            OnlyGlobalSettings = onlyGlobalSettings,
        };
        Service.Add(projectServiceData);
    }

    /// <summary>
    /// Грузит установки с глобального файла
    /// </summary>
    public void LoadAppSettings()
    {
        _IsLoaded = true;
        foreach (var projectServiceData in Service)
        {
            if (projectServiceData?.ProjectService == null)
            {
                continue;
            }

            var fileName = PathCombiner.Combine(projectServiceData.GlobalPath, projectServiceData.FileName);
            if (File.Exists(fileName))
            {
                projectServiceData.ProjectService.LoadData(fileName);
            }
            else
            {
                projectServiceData.ProjectService.CreateDefaultConfiguration(fileName);
                projectServiceData.ProjectService.SaveData(fileName);
            }
        }
    }

    /// <summary>
    /// Сохраняет установки при создании проекта
    /// </summary>
    /// <param name="projectSettingsPath">Путь с которого загружать установки(отличается от того, что вернулся от State)</param>
    public void CreateProject(string projectSettingsPath)
    {
        ProjectSettingsPath = Path.GetDirectoryName(projectSettingsPath);
        IsProjectOpened = true;
        // GetDirectoryName returns null for a root path, which skips saving while the project is
        // still marked open.
        if (ProjectSettingsPath != null)
        {
            foreach (var projectServiceData in Service)
            {
                if (projectServiceData?.ProjectService == null
                    || projectServiceData.OnlyGlobalSettings)
                {
                    continue;
                }

                var fileName = PathCombiner.Combine(ProjectSettingsPath, projectServiceData.FileName);
                projectServiceData.ProjectService.SaveData(fileName);
            }
        }
    }

    /// <summary>
    /// Загружает установки при открытии проекта
    /// </summary>
    /// <param name="projectSettingsPath">Путь с которого загружать установки(отличается от того, что вернулся от State)</param>
    public void OpenProject(string projectSettingsPath)
    {
        ProjectSettingsPath = Path.GetDirectoryName(projectSettingsPath);
        IsProjectOpened = true;
        if (ProjectSettingsPath != null)
        {
            foreach (var projectServiceData in Service)
            {
                if (projectServiceData?.ProjectService == null
                    || projectServiceData.OnlyGlobalSettings)
                {
                    continue;
                }

                var fileName = PathCombiner.Combine(ProjectSettingsPath, projectServiceData.FileName);

                if (File.Exists(fileName))
                {
                    projectServiceData.ProjectService.LoadData(fileName);
                }
                else
                {
                    // A missing project file is created from the current data, so the project
                    // starts from the global settings.
                    projectServiceData.ProjectService.SaveData(fileName);
                    projectServiceData.ProjectService.LoadData(fileName);
                }
            }
        }
    }

    /// <summary>
    /// Сохраняет установки в проект перед закрытием(если еще не сохранил при работе в проекте)
    /// </summary>
    public void CloseProject()
    {
        try
        {
            SaveSettings();
        }
        catch (DirectoryNotFoundException)
        {
            // ignored
        }
        finally
        {
            IsProjectOpened = false;
            LoadAppSettings();
        }
    }

    /// <summary>
    /// Сохраняет установки в проект
    /// </summary>
    public void SaveSettings()
    {
        if (Service == null)
        {
            return;
        }

        foreach (var projectServiceData in Service)
        {
            if (projectServiceData?.ProjectService == null)
            {
                continue;
            }

            string path;
            if (projectServiceData.OnlyGlobalSettings || !IsProjectOpened)
            {
                path = PathCombiner.Combine(projectServiceData.GlobalPath, projectServiceData.FileName);
            }
            else
            {
                path = PathCombiner.Combine(ProjectSettingsPath, projectServiceData.FileName);
            }

            projectServiceData.ProjectService.SaveData(path);
        }
    }
}
