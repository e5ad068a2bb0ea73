using JetBrains.Annotations;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

#region ◄ Using ►
using Xbim.Ifc;
using Xbim.Ifc4.Interfaces;
using Xbim.IO;
using Xbim.Ifc4.MeasureResource;
using Guard;
using Prisarix.Acad;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Xbim.Common;
using Xbim.Ifc4;
using Prisarix.Geometry.Objects;
#endregion

namespace Prisarix.IfcTools {
	/// <summary>
	/// Предоставляет методы для конструирования моделей IFC
	/// </summary>
	[PublicAPI]
	internal sealed class IfcModelDecorator : IIfcModelDecorator, IDisposable {
		#region ◄ Fields ►
		/// <summary>
		/// Список ошибок
		/// </summary>
		private readonly List<string> _errors = new List<string>();

		/// <summary>
		/// Модель IFC
		/// </summary>
		private readonly IfcStore _xbimModel;

		/// <summary>
		/// Проект IFC
		/// </summary>
		private readonly IIfcProject? _ifcProject;

		/// <summary>
		/// Транзакция для модели
		/// </summary>
		private IfcTransaction? _transaction;

		/// <summary>
		/// Кэш направлений объекта <see cref="IIfcDirection">IfcDirection</see>
		/// </summary>
		/// <remarks>
		/// Словарь всех используемых в модели объектов <see cref="IIfcDirection">IfcDirection</see>. 
		/// Ключем служит точка в 3d пространстве (координаты направления)
		/// </remarks>
		private readonly Point3DDictionary<IIfcDirection> _directionsCache3D = new Point3DDictionary<IIfcDirection>();

		/// <summary>
		/// Кэш 2d направлений объекта
		/// </summary>
		private readonly Point2DDictionary<IIfcDirection> _directionsCache2D = new Point2DDictionary<IIfcDirection>();

		/// <summary>
		/// Кэш 3d точек объектов <see cref="IIfcCartesianPoint">IfcCartesianPoint</see>
		/// </summary>
		/// <remarks>
		/// Словарь всех используемых в модели объектов <see cref="IIfcCartesianPoint">IfcCartesianPoint</see>. Ключем
		/// служит точка в 3d пространстве (координаты точки)</remarks>
		private readonly Point3DDictionary<IIfcCartesianPoint> _pointsCache3D = new Point3DDictionary<IIfcCartesianPoint>();

		/// <summary>
		/// Кэш 2d точек объектов
		/// </summary>
		private readonly Point2DDictionary<IIfcCartesianPoint> _pointsCache2D = new Point2DDictionary<IIfcCartesianPoint>();

		#endregion

		#region ◄ (.ctor) Создает модель для экспорта►
		/// <summary>
		/// Создает объект <see cref="IfcModelDecorator"/>
		/// </summary>
		private IfcModelDecorator([NotNull] IfcStore model, [NotNull] IfcProjectInfo projectInfo) {
			// The version is taken from projectInfo, not read back from the store, so it reports
			// what was requested.
			IfcVersion = projectInfo.IfcVersion;
			_xbimModel = model;
			// Null only if the store holds no project; CreateIfcModel always adds one, so later
			// members treat it as present.
			_ifcProject = _xbimModel.Instances.FirstOrDefault<IIfcProject>();
			InstanceFactory = new Create(_xbimModel);
			// A blank or null customer name falls back to the localized default site name.
			var мюID = string.IsNullOrEmpty(projectInfo.CustormerName) ? PrisarixIfcToolsLocalizationDictionary.Территория.GetLocalizedString() : projectInfo.CustormerName;
			// Entity creation in an xbim store needs an open transaction, so the site is added
			// inside its own one before any caller transaction exists.
			using (var transaction = _xbimModel.BeginTransaction("Add Default Site")) {
				AddDefaultSite(мюID);
				transaction.Commit();
			}
		}
		#endregion

		#region ◄ IIfcModelDecorator ►
		/// <summary>
		/// Фабрика экземпляров объектов
		/// </summary>
		public Create InstanceFactory { get; }

		/// <summary>
		/// Создает объект
		/// </summary>
		public static IfcModelDecorator? Create([NotNull] IfcProjectInfo projectInfo) {
			// Create returns null only when no store was built; as shown CreateIfcModel always
			// returns one.
			var xbimModel = CreateIfcModel(projectInfo);
			return xbimModel == null ? null : new IfcModelDecorator(xbimModel, projectInfo);
		}

		private static IfcStore? CreateIfcModel([NotNull] IfcProjectInfo projectInfo) {

			var credentials = new XbimEditorCredentials {
				ApplicationDevelopersName = "Prisarix",
				ApplicationFullName = "Prisarix BIM",
				ApplicationIdentifier = "No",
				ApplicationVersion = "1.0",
				EditorsFamilyName = "ImporterGraphicToDatabase",
				EditorsGivenName = "ImporterGraphicToDatabase",
				EditorsOrganisationName = "ImporterGraphicToDatabase"
			};

			// The schema comes from the requested IFC version, so the store is created in that
			// version's schema.
			var schema = IfcSchemaDescriptors.For(projectInfo.IfcVersion).SchemaVersion;

			// An in-memory store: nothing reaches disk until SaveAs or SaveToStream is called.
			var model = IfcStore.Create(credentials, schema, XbimStoreType.InMemoryModel);

			var factory = new Create(model);

			// Owner history, application and project must be written inside a transaction; without
			// Commit the edits are rolled back when the transaction is disposed.
			using (var txn = model.BeginTransaction("Initialise Model")) {

				var user = model.DefaultOwningUser;
				user.ThePerson.GivenName = projectInfo.PersonGivenName;
				user.ThePerson.FamilyName = projectInfo.PersonFamilyName;
				user.TheOrganization.Name = projectInfo.TheOrganizationName;

				var app = model.DefaultOwningApplication;
				app.ApplicationIdentifier = projectInfo.ApplicationIdentifier;
				app.ApplicationDeveloper.Name = projectInfo.ApplicationDeveloperName;
				app.ApplicationFullName = projectInfo.ApplicationFullName;
				app.Version = projectInfo.ProductVersion;

				// The project is created empty and filled in afterwards, so the initializer lambda
				// is intentionally a no-op.
				var project = factory.Project(x => { });
				// Initialize sets up the units and the geometric representation context;
				// SetModelContext later reads that context back.
				project.Initialize(ProjectUnits.SIUnitsUK);
				project.Name = projectInfo.StampProjectName;
				// Attaching the shared default user and application gives the project the same
				// owner history as the rest of the model.
				project.OwnerHistory.OwningUser = user;
				project.OwnerHistory.OwningApplication = app;

				txn.Commit();
			}

			return model;
		}

		/// <summary>
		/// Версия формата IFC
		/// </summary>
		public IfcSupportVersions IfcVersion { get; }

		/// <summary>
		/// Сохраняет все операции в транзакции и закрывает ее.
		/// </summary>
		/// <returns>True в случае успеха или False в противном случае</returns>
		public bool Commit() {
			try {
				// Throws a NullReferenceException, which is caught as a failure, if
				// BeginTransaction has not been called first.
				_transaction!.Commit();
			}
			catch (Exception) {
				// Any failure is reported as false rather than thrown; callers log it through
				// AddError.
				return false;
			}
			return true;
		}

		/// <summary>
		/// Начинает новую транзакцию
		/// </summary>
		/// <returns>Объект <see cref="IfcTransaction"/></returns>
		[NotNull]
		public IfcTransaction BeginTransaction() {
			// Each call replaces the stored transaction; Commit always acts on the most recent
			// one.
			_transaction = new IfcTransaction(_xbimModel);
			return _transaction;
		}

		/// <summary>
		/// Устанавливает контекст модели
		/// </summary>
		/// <param name="shape">Форма</param>
		public void SetModelContext([NotNull] IIfcShapeRepresentation shape) {
			// Requires the project context created in CreateIfcModel; throws if the store has no
			// project.
			shape.ContextOfItems = _ifcProject!.GetContext();
		}

		/// <summary>
		/// Создает новый экземпляр объекта необходимого типа
		/// </summary>
		/// <param name="t">Тип объекта</param>
		/// <typeparam name="T">Типизированный экземпляр объекта</typeparam>
		/// <returns>Экземпляр объекта</returns>
		public T? NewInstance<T>(Type t) where T : IPersistEntity {
			// The cast throws if t is not assignable to T.
			return (T?)_xbimModel.Instances.New(t);
		}

		/// <summary>
		/// Сохраняет модель в файле
		/// </summary>
		/// <param name="path">Путь к файлу</param>
		/// <param name="ifc">Тип хранения</param>
		/// <returns>
		/// <b>True</b> в случае успеха или <b>False</b> в противном случае
		/// </returns>
		public bool SaveAs(string path, StorageType ifc) {
			try {
				// The header file name is set to the file name alone, without its directory,
				// before writing.
				_xbimModel.Header.FileName.Name = Path.GetFileName(path);
				_xbimModel.SaveAs(path, ifc);
			}
			catch (Exception) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Сохраняет модель в поток
		/// </summary>
		/// <param name="fileName">Имя файла</param>
		/// <returns>Поток модели IFC</returns>
		public byte[] SaveToStream(string fileName) {
			// The stream is disposed when the method returns; ToArray copies the bytes out first.
			using var memoryStream = new MemoryStream();
			try {
				_xbimModel.Header.FileName.Name = fileName;
				_xbimModel.SaveAsIfc(memoryStream);
			}
			catch (Exception) {
				// Failure is returned as null, not as an empty array.
				return null;
			}
			return memoryStream.ToArray();
		}
		public IIfcPersonAndOrganization DefaultOwningUser => _xbimModel.DefaultOwningUser;

		public IIfcApplication DefaultOwningApplication => _xbimModel.DefaultOwningApplication;

		/// <summary>
		/// Возвращает только для чтения список ошибок
		/// </summary>
		public ReadOnlyCollection<string> Errors => _errors.AsReadOnly();

		/// <summary>
		/// Добавляет сообщение об ошибке в журнал
		/// </summary>
		/// <param name="message">Сообщение</param>
		/// <param name="obj">Объект</param>
		public void AddError(string message, object? obj) {
			// Drawing objects are logged by their TitleName, other objects by type name, and null
			// as an empty name, e.g. "msg: ''".
			if (obj is IAcadObject)
				_errors.Add($"{message}: '{((IAcadObject)obj).TitleName}'");
			else
				_errors.Add($"{message}: '{(obj != null ? obj.GetType().Name : string.Empty)}'");
		}

		/// <summary>
		/// Добавляет объект <see cref="IfcProduct"/> в дочерний объект
		/// </summary>
		/// <param name="child">Дочерний элемент</param>
		/// <param name="parent">Родительский элемент</param>
		public void NestObject([NotNull] IIfcProduct child, [NotNull] IIfcProduct parent) {
			// Each call creates a new nesting relation holding just this one child.
			var rel = InstanceFactory.RelNests(x => { });
			rel.RelatingObject = parent;
			rel.RelatedObjects.Add(child);
		}

		/// <summary>
		/// Добавляет здание на участок проекта
		/// </summary>
		public void AddBuilding(IIfcBuilding building) {
			// Without a project the building is silently dropped.
			if (_ifcProject == null)
				return;
			var site = _ifcProject.Sites?.FirstOrDefault();
			if (site is not null) {
				AddBuilding(site, building);
			}
			else {
				// With no site the building hangs directly under the project.
				_ifcProject.AddBuilding(building);
			}
		}
		private void AddBuilding(IIfcSite site, IIfcBuilding building) {
			// Only the site's first decomposition relation is reused; a new aggregation is created
			// only when the site has none.
			var decomposition = site.IsDecomposedBy?.ToList();
			Guard.ThrowIf.Variable.IsNull(decomposition, nameof(decomposition));

			if (decomposition.Count == 0) {
				var rel = InstanceFactory.RelAggregates(x => { });
				if (rel != null) {
					rel.RelatingObject = site;
					rel.RelatedObjects?.Add(building);
				}
			}
			else {
				decomposition.First()?.RelatedObjects?.Add(building);
			}
		}

		/// <summary>
		/// Runs once from the constructor; an existing site is kept and no second one is added.
		/// </summary>
		private void AddDefaultSite(string siteName) {
			if (_ifcProject == null)
				return;
			var site = _ifcProject.Sites?.FirstOrDefault();
			if (site != null)
				return;
			site = InstanceFactory.Site(x => { });
			if (site != null) {
				site.Name = siteName;
				_ifcProject.AddSite(site);
			}
		}

		/// <summary>
		/// Создает 3d направление <see cref="IIfcDirection">IfcDirection</see> из точки
		/// </summary>
		/// <param name="point">3d точка</param>
		/// <returns>Экземпляр объекта <see cref="IIfcDirection">IfcDirection</see></returns>
		public IIfcDirection CreateDirection(Point3d point) {
			// The cache is keyed by coordinates, so equal directions share one entity; the entity
			// is created only on a miss.
			var entity = _directionsCache3D[new Point3D(point.X, point.Y, point.Z)];
			if (entity == null) {
				entity = InstanceFactory.Direction(x => { });
				entity.SetXYZ(point.X, point.Y, point.Z);
				_directionsCache3D.Add(new Point3D(point.X, point.Y, point.Z), entity);
			}
			return entity;
		}
		/// <summary>
		/// Создает 3d направление <see cref="IIfcDirection">IfcDirection</see> из 3-х координат
		/// </summary>
		/// <param name="x">Координата X</param>
		/// <param name="y">Координата Y</param>
		/// <param name="z">Координаты Z</param>
		/// <returns>Экземпляр объекта <see cref="IIfcDirection">IfcDirection</see></returns>
		public IIfcDirection CreateDirection(double x, double y, double z) {
			return CreateDirection(new Point3d(x, y, z));
		}

		/// <summary>
		/// Создает 2d направление <see cref="IIfcDirection">IfcDirection</see> из 2-х координат
		/// </summary>
		/// <param name="x">Координата X</param>
		/// <param name="y">Координата Y</param>
		/// <returns>Экземпляр объекта <see cref="IIfcDirection">IfcDirection</see></returns>
		public IIfcDirection CreateDirection(double x, double y) {
			// The 2D and 3D caches are separate, so (1,0) and (1,0,0) give two distinct entities.
			var entity = _directionsCache2D[x, y];
			if (entity == null) {
				entity = InstanceFactory.Direction(dir => { });
				entity.SetXY(x, y);
				_directionsCache2D.Add(x, y, entity);
			}
			return entity;
		}

		/// <summary>
		/// Создает точку <see cref="IIfcCartesianPoint">IfcCartesianPoint</see>
		/// </summary>
		/// <param name="point">Точка</param>
		/// <returns>Экземпляр объекта <see cref="IIfcCartesianPoint">IfcCartesianPoint</see></returns>
		public IIfcCartesianPoint CreatePoint(Point3d point) {
			// Equal coordinates return the same point entity, so one point can be referenced by
			// many geometry items.
			var entity = _pointsCache3D[new Point3D(point.X, point.Y, point.Z)];
			if (entity == null) {
				entity = InstanceFactory.CartesianPoint(x => { });
				entity.SetXYZ(point.X, point.Y, point.Z);
				_pointsCache3D.Add(new Point3D(point.X, point.Y, point.Z), entity);
			}
			return entity;
		}
		/// <summary>
		/// Создает точку <see cref="IIfcCartesianPoint">IfcCartesianPoint</see>
		/// </summary>
		/// <param name="x">Координата X точки</param>
		/// <param name="y">Координата Y точки</param>
		/// <param name="z">Координата Z точки</param>
		/// <returns>Экземпляр объекта <see cref="IIfcCartesianPoint">IfcCartesianPoint</see></returns>
		public IIfcCartesianPoint CreatePoint(double x, double y, double z) {
			return CreatePoint(new Point3d(x, y, z));
		}

		/// <summary>
		/// Создает 2d точку <see cref="IIfcCartesianPoint">IfcCartesianPoint</see>
		/// </summary>
		/// <param name="x">Координата X точки</param>
		/// <param name="y">Координата Y точки</param>
		/// <returns>Экземпляр объекта <see cref="IIfcCartesianPoint">IfcCartesianPoint</see></returns>
		public IIfcCartesianPoint CreatePoint(double x, double y) {
			// A cache miss creates the entity inside the caller's transaction; calling with no
			// transaction open fails in the store.
			var entity = _pointsCache2D[x, y];
			if (entity == null) {
				entity = InstanceFactory.CartesianPoint(pnt => { });
				entity.SetXY(x, y);
				_pointsCache2D.Add(x, y, entity);
			}
			return entity;
		}

		/// <summary>
		/// Disposing the store invalidates every entity that was handed out, including cached
		/// points and directions.
		/// </summary>
		public void Dispose() {
			_xbimModel.Dispose();
		}
		#endregion
	}
}
