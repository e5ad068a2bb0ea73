using System;
using System.IO;
using Prisarix.ASU.Core.ProjectModel.Settings;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.CAE;
using Prisarix.CAE.Db.DatabaseProxyComponent;
using Prisarix.CAE.Module;
using Prisarix.CAE.Project;
using Prisarix.Data;
using Prisarix.Data.DataBaseMager;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.Platform.UI;
using Prisarix.Studio;
using Prisarix.Studio.Core;
using Prisarix.Studio.Core.Events;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using static Prisarix.ASU.AddIn.Plans.IAsuPlanLifetime;
using static Prisarix.CAE.CaeProjectItemManager;

namespace Prisarix.ASU.AddIn.Hosting
{
	/// <summary> Конфигуратор "надстройка АСУ ТС" </summary>
	[Component]
	public sealed class AsuAddIn : IExtension
	{
		/// <summary> CAE-платформенный менеджер работы с базой данных проекта </summary>
		readonly ICaeApplication _caeApplication;

		/// <summary> Установщик системы EvviVel/EvviVel-APS </summary>
		readonly IAsuAcadSystemInstaller _asuAcadSystemInstaller;

		/// <summary> Сервис глобальной базы данных </summary>
		readonly IGlbDbLoader _glbDbLoader;

		/// <summary> Универсальный менеджер базы данных </summary>
		readonly IDataBaseManager _dataBaseManagerSrv;

		readonly IDatabaseProxyComponent _databaseProxyComponent;

		readonly ICaeServiceSettingsManager _caeServiceSettingsManager;

		readonly IProjectEditorWindowService _projectEditorWindowService;

		readonly IAsuSettingService _settingService;

		readonly Plans.IAsuPlanLifetime _plans;
		readonly IAsuProjectModelService _models;


		public AsuAddIn(ICaeApplication caeApplication, IAsuAcadSystemInstaller asuAcadSystemInstaller,
							IGlbDbLoader glbDbLoader, IDataBaseManager dataBaseManagerSrv, IDatabaseProxyComponent databaseProxyComponent,
							ICaeServiceSettingsManager caeServiceSettingsManager,
							IProjectEditorWindowService projectEditorWindowService, IAsuSettingService settingService,
							Plans.IAsuPlanLifetime plans, IAsuProjectModelService models)
		{
			Guard.ThrowIf.Argument.IsNull(caeApplication);
			Guard.ThrowIf.Argument.IsNull(asuAcadSystemInstaller);
			Guard.ThrowIf.Argument.IsNull(glbDbLoader);
			Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv);
			Guard.ThrowIf.Argument.IsNull(databaseProxyComponent);
			Guard.ThrowIf.Argument.IsNull(caeServiceSettingsManager);
			Guard.ThrowIf.Argument.IsNull(projectEditorWindowService);
			Guard.ThrowIf.Argument.IsNull(settingService);
			Guard.ThrowIf.Argument.IsNull(plans);
			Guard.ThrowIf.Argument.IsNull(models);

			_caeApplication = caeApplication;
			_asuAcadSystemInstaller = asuAcadSystemInstaller;
			_glbDbLoader = glbDbLoader;
			_dataBaseManagerSrv = dataBaseManagerSrv;
			_databaseProxyComponent = databaseProxyComponent;
			_caeServiceSettingsManager = caeServiceSettingsManager;
			_projectEditorWindowService = projectEditorWindowService;
			_settingService = settingService;
			_plans = plans;
			_models = models;
		}

		/// <summary>
		/// Runs before OnStartUp; the data assembly must be set on the proxy here because startup
		/// and project handlers use it to locate the active source.
		/// </summary>
		public void OnConnect(IStudio studio)
		{
			Guard.ThrowIf.Argument.IsNull(studio);

			_caeApplication.Studio = studio;

			// устанавливаем программу для работы с общей и проектной ДБ
			_databaseProxyComponent.DeviceAssembly = AsuDataAssembly.Assembly;
		}

		public void OnStartUp(IStudio studio)
		{
			Guard.ThrowIf.Argument.IsNull(studio);


			//== Глобальная база данных ============================
			// указание ИМЕНИ файла базы данных проекта
			// определит начальное значение пути для записи / чтения базы данных проекта
			_glbDbLoader.DataBase = Data.AddIn.DataBase;


			//== Обработчики событий открытия / создания / закрытия полименной информации =======
			studio.Events.ProjectEvents.ProjectCreated += ProjectEvents_ProjectCreated;
			// Handlers are subscribed once per startup; subscribing again would run each project
			// event twice.
			studio.Events.ProjectEvents.ProjectOpened += ProjectEvents_ProjectOpened;
			studio.Events.ProjectEvents.ProjectClosing += ProjectEvents_ProjectClosing;


			// Настройка CAD-системы
			_asuAcadSystemInstaller.InstallAcadSystem();


			// Plan services are started only after the CAD system is configured, since callouts
			// and reports are installed by InstallAcadSystem.
			_plans.Started();


			//== Менеджер основного окна ============================
			var mainForm = studio.MainForm;
			// The main form may be absent, so the title is set only when there is one.
			if (mainForm != null)
			{
				mainForm.Text = CaeAddin.MainFormDefaultName;
			}


			//== Глобальная база данных ============================
			// устанавливаем библиотеку для работы с общей БД и загружаем ее
			_glbDbLoader.DbAssembly = AsuDataAssembly.Assembly;
			// The global database is opened only after its assembly is set; the proxy is then
			// pointed at no project database until a project is opened or created.
			_glbDbLoader.OpenGlobalDataBase(false);

			// устанавливаем активную владельца объекта, то есть текущую базу данных
			_databaseProxyComponent.SetActiveDataBase( /* активного проекта */null);

			//== загрузка глобальных настроек каждой из модулей ====
			_caeServiceSettingsManager.LoadAppSettings();
		}

		public void OnAddInsUpdate(IStudio studio, IPlugIn plugIn)
		{
		}

		public void OnShutDown(IStudio studio)
		{
		}

		public void OnDisconnect(IStudio studio)
		{
		}

		/// <summary> Реакция на возникновение события CREATED класса IProget </summary>
		void ProjectEvents_ProjectCreated(IProject project)
		{
			// Canal choices remembered from the previous project are cleared so they do not leak
			// into the new one.
			ObjectLib.Core.Canals.CanalService.CanalOptions.Instance.ClearUsedCanals();
			SCS.LastUsedCanalOptions.Instance.ClearData();


			// создание рабочей библиотеки под проект
			ProjectFiles.AsuProjectDataBase.Create(project, _dataBaseManagerSrv.DefaultDbFileName);

			// Настройка данных созданного проекта
			SetupProject(project);


			// создание чертежей по умолчанию
			CaeProjectItemManager.CreateDefaultProjectDocuments(project);

			// Создание рабочего плана по умолчанию
			CaeProjectItemManager.AddDefaultPlan(project);


			//== 2. Сервис путевых и глобальных настроек ====
			_caeServiceSettingsManager.CreateProject(((IPersistent)project).Path);
			// Settings are loaded after the settings manager has created the project at the same
			// path; the project is then marked dirty and saved so the new files are written at
			// once.
			_settingService.Load(((IPersistent)project).Path);


			((IPersistent)project).IsDirty = true;
			((IPersistent)project).Save();
		}

		/// <summary> Реакция на возникновение события OPENED класса CProget </summary>
		void ProjectEvents_ProjectOpened(IProject project)
		{
			// Open and create reset canal state differently: open resets route options, create
			// clears used canals.
			ObjectLib.Core.Canals.CanalService.CanalOptions.ResetCanalRouteOptions();
			SCS.LastUsedCanalOptions.Instance.ClearData();

			// для DataBase нет возможности записать в свойства имя файла,
			//   поэтому оно передаётся через статическое поле
			DataBaseDocument.NewDbName = ProjectFiles.AsuProjectDataBase.GetPath(project);


			// Настройка данных открытого проекта
			SetupProject(project);


			//== Сервис путевых и глобальных настроек ====
			_caeServiceSettingsManager.OpenProject(((IPersistent)project).Path);
			// The database file name is passed through a static field before SetupProject, because
			// the database document has no property to receive it.
			_settingService.Load(((IPersistent)project).Path);

			// Plans are notified last, after the project database and settings are active.
			_plans.ProjectOpened();
		}

		/// <summary>
		/// The project becomes current even when it is not an ASU project; only the database
		/// activation is skipped for other project types.
		/// </summary>
		void SetupProject(IProject project)
		{
			CAE.Report.Specification.BuildingModel.SpecAddExtraEqpCmd.PrjPath = ((IPersistent)project).Path;

			// Назначаем текущим рабочим проектом эту базу
			_caeApplication.CurProject = project;


			// активация базы данных проекта
			if (((IObjectProvider<object>)project).Object is not ProjectFiles.AsuProject) return;

			// A missing database item gives null, which leaves the proxy on the empty reserved
			// database.
			var prjDb = GetProjectDatabaseItem(project, typeof(ProjectFiles.AsuDbDocument), ((IItem)project).Name) as ProjectFiles.AsuDbDocument;
			_databaseProxyComponent.SetActiveDataBase(prjDb?.DataSource);
		}

		// Закрытие проекта
		void ProjectEvents_ProjectClosing(IProject project)
		{
			// В случае если таблица соединений была открыта, необходимо ее закрыть
			_projectEditorWindowService.Close();


			//== Сервис выносок и штампов ====
			_plans.ProjectClosing();


			// удаляем запись о проекте из Модели проекта
			_models.Close();


			// закрытие ДБ
			var dbs = Data.AddIn.GetActiveSource(_databaseProxyComponent.DeviceAssembly);
			// Closing the stream comes before removing the database record, and both before the
			// proxy is reset to the empty database.
			if (dbs != null)
			{
				// закрывает поток связанный с таблицы
				((IPersistent)dbs).Close();

				// удалить запись о ДБ из сервиса CaeDbs
				if (_glbDbLoader.GetDataBaseWrapper(dbs) is { } info)
				{
					_glbDbLoader.RemoveDataBaseInfoRecord((DataBaseInfoRecord)info);
				}
			}

			// устанавливаем активной ПУСТУЮ ДБ зарезервированную
			_databaseProxyComponent.SetActiveDataBase( /* проекта */null);


			//== цикл по компонентам каждой из модулей ============
			// --> закрытие привязанных к процессу программного комплекса инструментов
			// --> деинициализация компонентов
			_caeServiceSettingsManager.CloseProject();


			// при закрытии ПС очищаем строку заголовка окна САПР от имени проекта
			_caeApplication.CurProject = /* пустого */null;


			// сохраняем локальные настройки подсистемы ВСЕГДА !!!
			try
			{
				// Local settings are saved on every close; a file access failure is swallowed so
				// that closing the project is never stopped by it.
				_settingService.Save();
			}
			catch (Exception e) when (e is IOException or UnauthorizedAccessException)
			{
			}
		}
	}
}
