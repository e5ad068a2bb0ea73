using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.Application;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;
using Prisarix.RBim.RPlatform.Resources;
using Prisarix.RBim.RPlatform.Types.Mechanical;
using Prisarix.RPlatform.Realization.Analysis;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.Geometry;
using Prisarix.RPlatform.Realization.Types.Mechanical;
using Binding = Autodesk.Revit.DB.Binding;
using RevitAnalysisDisplayStyle=Prisarix.RPlatform.Realization.Analysis.RevitAnalysisDisplayStyle;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// Класс обеспечивает взаимодействие с документом.
    /// </summary>
    public sealed class RevitDocument : IRevitDocument, IEquatable<IRevitDocument>
    {
        /// <summary>
        /// Предоставляет утилиты преобразования элементов.
        /// </summary>
        public IElementTransformUtils TransformUtils { get; } = new ElementTransformUtils();

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="document">Экземпляр документа.</param>
        public RevitDocument(Autodesk.Revit.DB.Document document)
        {
            // Application is checked too, because the RevitApplication wrapper built below needs
            // it.
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            Guard.ThrowIf.Argument.IsNull(document.Application, nameof(document.Application));

            // Document is set before the helpers are built, since each of them receives it.
            Document = document;

            Application = new RevitApplication(document.Application);
            Filter = new RevitFilter(Document);
            Create = new RevitDocumentCreation(Document);
            FamilyCreate = new RevitDocumentFamilyCreation(Document);
        }

        /// <summary>
        /// Предоставляет экземпляр документа.
        /// </summary>
        public Autodesk.Revit.DB.Document Document { get; }

        /// <summary>
        /// Предоставляет экземпляр приложения.
        /// </summary>
        public IRevitApplication Application { get; }

        /// <summary>
        /// Предоставляет экземпляр информации текущего проекта.
        /// </summary>
        public IRevitProjectInfo ProjectInformation => new RevitProjectInfo(Document.ProjectInformation);

        /// <summary>
        /// Предоставляет экземпляр фабрики элементов семейств.
        /// </summary>
        public IRevitFamilyItemFactory FamilyItemFactory => new RevitFamilyItemFactory(Document.FamilyCreate);

        /// <summary>
        /// Создает экземпляр объекта для работы с транзакциями документа.
        /// </summary>
        /// <param name="name">Имя транзакции.</param>
        public ITransaction CreateTransaction(string name)
        {
            // The transaction is only created here; the caller starts, commits and disposes it
            // through the wrapper.
            return new RevitTransaction(new Autodesk.Revit.DB.Transaction(Document, name));
        }

        /// <summary>
        /// Сохраняет документ.
        /// </summary>
        public void Save()
        {
            Document.Save();
        }

        /// <summary>
        /// Закрывает документ.
        /// </summary>
        /// <param name="save">True - сохранить документ, иначе - False.</param>
        public void Close(bool save = false)
        {
            Document.Close(save);
        }

        /// <summary>
        /// Региренирует элементы в рамках документа.
        /// </summary>
        public void Regenerate()
        {
            Document.Regenerate();
        }

        /// <summary>
        /// Предоставляет активный вид документа.
        /// </summary>
        public IRevitView ActiveView => new RevitView(this.Document.ActiveView);

        /// <summary>
        /// Предоставляет перечисление видов документа.
        /// </summary>
        public IEnumerable<IRevitView> Views
        {
            get
            {
                var col = new Autodesk.Revit.DB.FilteredElementCollector(Document);
                // OfType keeps only View instances; the views are wrapped lazily on each
                // enumeration.
                return col.OfClass(typeof(Autodesk.Revit.DB.View)).ToElements().OfType<Autodesk.Revit.DB.View>().Select(v => new RevitView(v));
            }
        }

        /// <summary>
        /// Предоставляет перечисление спецификаций документа.
        /// </summary>
        public IEnumerable<IRevitViewSchedule> ViewSchedules
        {
            get
            {
                var col = new Autodesk.Revit.DB.FilteredElementCollector(Document);
                // Schedules are also Views, so they appear in Views as well.
                return col.OfClass(typeof(Autodesk.Revit.DB.ViewSchedule)).ToElements().OfType<Autodesk.Revit.DB.ViewSchedule>().Select(v => new RevitViewSchedule(v));
            }
        }

        /// <summary>
        /// Получает помещение по точке.
        /// </summary>
        /// <param name="point">Значение точки.</param>
        public ISpace GetSpaceAtPoint(Prisarix.Geometry.Objects.Position3D point)
        {
            Guard.ThrowIf.Argument.IsNull(point, nameof(point));

            // Phases are tried in document order and the first phase that has a space at the point
            // wins; a point outside every space returns null.
            foreach (var phase in Document.Phases.OfType<Autodesk.Revit.DB.Phase>())
            {
                // The position is converted to a Revit XYZ before the lookup.
                var space = Document.GetSpaceAtPoint(point.ToXyz(), phase);
                if (space != null)
                    return new Space(space);
            }
            return null;
        }

        /// <summary>
        /// Удаляет элемент из документа по его id.
        /// </summary>
        /// <param name="id">Id объекта.</param>
        public void Delete(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            // проверяем, что элемент существует
            if (!IsElementExist(id))
                return;

            // Document.Delete needs an open transaction on the document; this method does not
            // start one.
            Document.Delete(new Autodesk.Revit.DB.ElementId(id.Id));
        }

        /// <summary>
        /// Проверяет, существует ли элемент с указанной сигнатурой в модели.
        /// </summary>
        /// <param name="id">Id объекта.</param>
        public bool IsElementExist(RevitElementId id)
        {
            // Invalid ids are rejected before touching the document, so they report false instead
            // of reaching GetElement.
            if (id.IsInvalid)
                return false;

            // Any exception from the lookup is treated as "does not exist", so this method never
            // throws for a non-null id.
            try
            {
                return Document.GetElement(id.ToRevitId()) != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Возвращает элемент по его id.
        /// </summary>
        /// <param name="id">Id элемента.</param>
        public IRevitElement GetElement(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            var element = Document.GetElement(id.ToRevitId());
            return element == null ? null : new RevitElement(element);
        }

        /// <summary>
        /// Возвращает элемент по указанному ключу.
        /// </summary>
        /// <param name="uniqueId">Значение ключа.</param>
        public IRevitElement GetElement(string uniqueId)
        {
            Guard.ThrowIf.Argument.IsNull(uniqueId, nameof(uniqueId));

            var element = Document.GetElement(uniqueId);
            return element != null ? new RevitElement(element) : null;
        }

        /// <summary>
        /// Возвращает материал по его id.
        /// </summary>
        /// <param name="id">Id элемента.</param>
        public IRevitMaterial GetMaterial(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            // The as-cast makes both a missing element and a non-material element return null.
            var material = Document.GetElement(id.ToRevitId()) as Autodesk.Revit.DB.Material;
            if (material == null)
                return null;

            return new RevitMaterial(material);
        }

        /// <summary>
        /// Возвращает группу элементов по её id.
        /// </summary>
        /// <param name="id">Id группы.</param>
        public IRevitGroup GetGroup(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            // The local is named material but holds a Group; anything that is not a Group returns
            // null.
            var material = Document.GetElement(id.ToRevitId()) as Autodesk.Revit.DB.Group;
            if (material == null)
                return null;

            return new RevitGroup(material);
        }

        /// <summary>
        /// Возвращает перечисление элементов документа.
        /// </summary>
        /// <param name="matchingCategories">Дискриптор для определения принадлежности элемента к категории элемента модели.</param>
        public IEnumerable<IRevitElement> GetElements(IEnumerable<RevitElementId> matchingCategories)
        {
            return Filter.GetElements(matchingCategories);
        }

        /// <summary>
        /// Возвращает экземпляр объекта типоразмера семейства по его id.
        /// </summary>
        /// <param name="id">Id экземпляра типоразмера.</param>
        /// <returns></returns>
        public IRevitFamilySymbol GetFamilySymbol(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            // The element is cast directly, so an id of a non-FamilySymbol throws
            // InvalidCastException, and a missing element wraps null instead of returning null.
            return new RevitFamilySymbol((Autodesk.Revit.DB.FamilySymbol)Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)));
        }

        /// <summary>
        /// Возвращает экземпляр объекта типоразмера семейства по его имени.
        /// </summary>
        /// <param name="name">Имя типоразмера семейства.</param>
        public IRevitFamilySymbol GetFamilySymbol(string name)
        {
            // Returns the first symbol with the exact, case-sensitive name; when names repeat
            // across families, use GetAllFamilySymbols.
            return Filter.FamilySymbols().FirstOrDefault(f => f.Name == name);
        }

        /// <summary>
        /// Returns every family symbol whose name equals name exactly, so repeated names across
        /// families all show up.
        /// </summary>
        public IEnumerable<IRevitFamilySymbol> GetAllFamilySymbols(string name)
        {
            // The query is lazy and runs again over the filter on each enumeration.
            return Filter.FamilySymbols().Where(f => f.Name == name);
        }

        /// <summary>
        /// Возвращает экземпляр объекта проектного семейства по его id.
        /// </summary>
        /// <param name="id">Id экземпляра проектного семейства.</param>
        public IRevitFamily GetFamily(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            var family = Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id));
            // A null element returns null, but an existing element of another class throws
            // InvalidCastException on the cast.
            return family == null ? null : new RevitFamily((Autodesk.Revit.DB.Family)family);
        }

        /// <summary>
        ///  Возвращает экземпляр объекта проектного семейства по его имени.
        /// </summary>
        /// <param name="name">Имя проектного семейства.</param>
        public IRevitFamily GetFamily(string name)
        {
            // Exact, case-sensitive name match; returns null when no family has this name.
            return Filter.Families().FirstOrDefault(f => f.Name == name);
        }

        /// <summary>
        /// Возвращает экземпляр проектного семейства по его Id
        /// </summary>
        /// <param name="id">Id экземпляра проектного семейства</param>
        /// <returns>Проектное семейство</returns>
        public IRevitFamilyInstance GetFamilyInstance(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            var instance = Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id));
            // Same contract as GetFamily: null when missing, InvalidCastException when the element
            // is not a FamilyInstance.
            return instance == null ? null : new RevitFamilyInstance((Autodesk.Revit.DB.FamilyInstance)instance);
        }

        /// <summary>
        /// Возвращает true, если элемент документа это экземпляр проектного семейства
        /// </summary>
        /// <param name="id">Id элемента</param>
        /// <returns></returns>
        public bool IsFamilyInstance(RevitElementId id)
        {
            // Unlike the getters, id is not checked for null here, so a null id throws
            // NullReferenceException.
            return Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)) is Autodesk.Revit.DB.FamilyInstance;
        }

        /// <summary>
        /// Возвращает экземпляр объекта NestedFamilyTypeReference по указанному id.
        /// </summary>
        /// <param name="id">Id экземпляра объекта.</param>
        /// <returns></returns>
        public INestedFamilyTypeReference GetNestedReference(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            // No null or type check: a missing element is wrapped as null and a wrong class throws
            // InvalidCastException.
            return new RevitNestedFamilyTypeReference((Autodesk.Revit.DB.NestedFamilyTypeReference)Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)));
        }

        public IRevitView GetView(RevitElementId id)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));

            // No null or type check: a missing element is wrapped as null and a non-View element
            // throws InvalidCastException.
            return new RevitView((Autodesk.Revit.DB.View)Document.GetElement(new Autodesk.Revit.DB.ElementId(id.Id)));
        }

        /// <summary>
        /// Обеспечивает создание элементов модели.
        /// </summary>
        public IRevitDocumentCreation Create { get; }

        /// <summary>
        /// Обеспечивает создание элементов семейств.
        /// </summary>
        public IRevitDocumentFamilyCreation FamilyCreate { get; }

        /// <summary>
        /// Предоставляет класс реализующий методы фильтрации элементов документа.
        /// </summary>
        public IRevitFilter Filter { get; }

        /// <summary>
        /// Предоставляет фабрику геометрии.
        /// </summary>
        public IGeometryFactory GeometryFactory => new GeometryFactory(this);

        /// <summary>
        /// Возвращает True, если данный экземпляр документа является проектом.
        /// </summary>
        public bool IsProject => Document.IsProject();

        /// <summary>
        /// Возвращает True, когда документ является семейством.
        /// </summary>
        public bool IsFamilyDocument => Document.IsFamilyDocument;

        /// <summary>
        /// Возвращает true, когда документ является открытым для редактирования.
        /// </summary>
        public bool IsModifiable => Document.IsModifiable;

        /// <summary>
        /// Возвращает семейство, которое владеем этим документом.
        /// </summary>
        public IRevitFamily OwnerFamily => new RevitFamily(Document.OwnerFamily);

        /// <summary>
        /// Возвращает настроенные единицы измерения для этого семейства.
        /// </summary>
        public IRevitUnits GetUnits()
        {
            return new RevitUnits(Document.GetUnits());
        }

        /// <summary>
        /// Возвращает менеджер проектного семейства для этого документа.
        /// </summary>
        public IRevitFamilyManager FamilyManager => new RevitFamilyManager(Document.FamilyManager);

        /// <summary>
        /// Удаляет параметр привязки данных
        /// </summary>
        public void RemoveParameter(IRevitDefinition definition)
        {
            // The definition must be a RevitDefinition or the cast throws; ParameterBindings
            // changes need an open transaction.
            Document.ParameterBindings.Remove(((RevitDefinition)definition).Definition);
        }

        /// <summary>
        /// Создает привязку к категориям и параметр привязки данных
        /// </summary>
        /// <param name="bindingType">Тип привязки к категориям</param>
        /// <param name="categorySet">Множество категорий модели для размещения</param>
        /// <returns>Привязка к категориям</returns>
        private Binding CreateParameterBinding(ParameterBindingType bindingType, Autodesk.Revit.DB.CategorySet categorySet)
        {
            switch (bindingType)
            {
                case ParameterBindingType.Instance:
                    return Document.Application.Create.NewInstanceBinding(categorySet);
                case ParameterBindingType.Type:
                    return Document.Application.Create.NewTypeBinding(categorySet);

                default:
                    // Only Instance and Type bindings are supported; any other enum value throws.
                    throw new ArgumentOutOfRangeException(nameof(bindingType), bindingType, null);
            }
        }

        /// <summary>
        /// Загружает проектное семейство.
        /// </summary>
        /// <param name="familyPath">Путь к файлу проектного семейства.</param>
        public IRevitFamily LoadFamily(string familyPath)
        {
            Guard.ThrowIf.Argument.IsNull(familyPath, nameof(familyPath));

            // Starts its own transaction, so it must not be called while another transaction is
            // open on this document; use LoadFamilyWithoutTransaction inside one.
            using (var transaction = new Autodesk.Revit.DB.Transaction(this.Document, Strings.ЗагрузкаСемейства))
            {
                transaction.Start();
                // A null result, meaning the family was not loaded, is still committed and
                // returned.
                var result = LoadFamilyWithoutTransaction(familyPath);
                transaction.Commit();

                return result;
            }
        }

        /// <summary>
        /// Загружает проектное семейство.
        /// </summary>
        /// <param name="familyPath">Путь к файлу проектного семейства.</param>
        public IRevitFamily ReloadFamilyWithoutTransaction(string familyPath)
        {
            Guard.ThrowIf.Argument.IsNull(familyPath, nameof(familyPath));
            // FamilyReloadOptions lets an already loaded family be replaced; the caller must
            // already hold an open transaction.
            if (!Document.LoadFamily(familyPath, new FamilyReloadOptions(), out var family))
                return null;

            return new RevitFamily(family);
        }

        /// <summary>
        /// Загружает проектное семейство без учета транзакций.
        /// </summary>
        /// <param name="familyPath">Путь к файлу проектного семейства.</param>
        public IRevitFamily LoadFamilyWithoutTransaction(string familyPath)
        {
            Guard.ThrowIf.Argument.IsNull(familyPath, nameof(familyPath));
            // This overload uses no load options, so it returns null instead of overwriting when
            // the load is refused.
            if (!this.Document.LoadFamily(familyPath, out var family))
                return null;

            return new RevitFamily(family);
        }

        /// <summary>
        /// Загружает проектное семейство в другойдокумент.
        /// </summary>
        /// <param name="destinationDocument">Документ.</param>
        public IRevitFamily LoadFamily(IRevitDocument destinationDocument)
        {
            Guard.ThrowIf.Argument.IsNull(destinationDocument, nameof(destinationDocument));

            // This document is the family being loaded and the argument is the target; the target
            // must be a RevitDocument or the cast throws.
            var result = Document.LoadFamily(((RevitDocument) destinationDocument).Document);
            return new RevitFamily(result);
        }

        /// <summary>
        /// Возвращает заголовок документа.
        /// </summary>
        public string Title => Document.Title;

        /// <summary>
        /// Возвращает путь к документу.
        /// </summary>
        public string Path => Document.PathName;

        /// <summary>
        /// Проверяет, являются ли документы одним и тем же.
        /// </summary>
        /// <param name="other">Документ Revit, с которым необходимо выполнить сравнение.</param>
        public bool Equals(IRevitDocument other)
        {
            // Equality compares the wrapped Revit documents, so two wrappers of the same document
            // are equal; a non-RevitDocument argument throws InvalidCastException.
            return other != null && Document.Equals(((RevitDocument) other).Document);
        }

        /// <summary>
        /// Создает экземпляр отображения анализа
        /// </summary>
        /// <param name="name">Название стиля отображения</param>
        /// <param name="displaySettings">Параметры отображения</param>
        /// <param name="colorSettings">Параметры цвета</param>
        /// <param name="legendSettings">Параметры легенды</param>
        /// <returns>Экземпляр стиля отображения</returns>
        public IAnalysisDisplayStyle CreateAnalysisDisplayStyle(
            string name,
            IAnalysisDisplaySettings displaySettings,
            IAnalysisDisplayColorSettings colorSettings,
            IAnalysisDisplayLegendSettings legendSettings)
        {
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(displaySettings, nameof(displaySettings));
            Guard.ThrowIf.Argument.IsNull(colorSettings, nameof(colorSettings));
            Guard.ThrowIf.Argument.IsNull(legendSettings, nameof(legendSettings));

            // An existing style with the same name is returned as is, so the passed settings are
            // ignored for it; the lookup runs twice, once to test and once to fetch the element.
            if (Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle.FindByName(Document, name) != Autodesk.Revit.DB.ElementId.InvalidElementId)
                return new RevitAnalysisDisplayStyle((Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle)Document.GetElement(Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle.FindByName(Document, name)));

            // Declared dynamic so that the Revit overload of CreateAnalysisDisplayStyle is chosen
            // at run time from the concrete settings type (markers-and-text or colored-surface).
            dynamic settings = null;
            // Any other display settings type leaves settings null, and that null is passed on to
            // the Revit call.
            switch (displaySettings)
            {
                case Realization.Analysis.RevitAnalysisDisplayMarkersAndTextSettings markersAndTextSettings:
                    settings = markersAndTextSettings.RevitSettings;
                    break;
                case Realization.Analysis.RevitAnalysisDisplayColoredSurfaceSettings coloredSurfaceSettings:
                    settings = coloredSurfaceSettings.RevitSettings;
                    break;
            }

            // The color and legend settings must be the Realization implementations; any other
            // IAnalysisDisplayColorSettings or IAnalysisDisplayLegendSettings throws
            // InvalidCastException here.
            var colorSettingsNative = ((Realization.Analysis.RevitAnalysisDisplayColorSettings)colorSettings).RevitSettings;
            var legendSettingsNative = ((Realization.Analysis.RevitAnalysisDisplayLegendSettings)legendSettings).RevitSettings;

            return new RevitAnalysisDisplayStyle((Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle)Autodesk.Revit.DB.Analysis.AnalysisDisplayStyle.CreateAnalysisDisplayStyle(Document, name, settings, colorSettingsNative, legendSettingsNative));
        }

        /// <summary>
        /// Возвращает объект для чтения настроек теплового анализа зон
        /// </summary>
        /// <returns>Объект для чтения настроек, иначе - null</returns>
        public IAreaVolumeSettings GetAreaVolumeSettings()
        {
            // Returns null when the document has no area and volume settings, for example a family
            // document.
            var settings = Autodesk.Revit.DB.AreaVolumeSettings.GetAreaVolumeSettings(Document);
            if (settings == null)
                return null;

            return new RevitAreaVolumeSettings(settings);
        }

        /// <summary>
        /// Сохраняет документ по указанному пути.
        /// </summary>
        /// <param name="filePath">Путь к файлу.</param>
        /// <param name="saveAsOptions">Параметры сохранения.</param>
        public void SaveAs(string filePath, ISaveAsOptions saveAsOptions)
        {
            // An empty path is rejected here, not only null.
            Guard.ThrowIf.Argument.IsNullOrEmpty(filePath, nameof(filePath));
            Guard.ThrowIf.Argument.IsNull(saveAsOptions, nameof(saveAsOptions));

            // The options must be a RevitSaveAsOptions or the cast throws.
            Document.SaveAs(filePath, ((RevitSaveAsOptions)saveAsOptions).SaveAsOptions);
        }
    }
}
