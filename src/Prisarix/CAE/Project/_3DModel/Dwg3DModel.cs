/*
 * Defines a project document that points at an AutoCAD drawing holding a 3D model, along with the
 * creator and serializer that its document attribute names. Opening or deserializing only records
 * the file path. Activation hands that path to the CAD document service and logs any failure
 * instead of rethrowing it. Creating new and saving do no file work, and the item always reports
 * itself dirty. The static constructor adds this type to the unsupported lists of the view-opening
 * and project-exclusion commands.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Objects;
using Prisarix.CAE.Project.DwgDocument;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.Attributes;
using Prisarix.Studio.Core.Solution.Commands;
using Prisarix.Studio.Solution;
using Prisarix.Studio.Tree;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.Project._3DModel
{
    /// <summary>
    /// Модель 3D документа
    /// </summary>
    [Document(
        Name = "3D Модель",
        Text = CadToolwareLocalizationDictionary.MODEL3D,
        Category = CadToolwareLocalizationDictionary.MODEL3D,
        Icon = Images.doc3d_24,
        IconSmall = Images.doc3d,
        Description = CadToolwareLocalizationDictionary.MODEL3DDESCRIPTION,
        FileExt = new[] { "dwg" },
        FileName = "Dwg3dModel.dwg",
        Creator = typeof(Dwg3DModelCreator),
        Serializer = typeof(Dwg3DModelSerializer),
        ViewTypes = new[] { typeof(DwgDocumentView) },
        DefaultOrder = 101,
        DefaultDocumentApplications = new[] 
            { ApplicationTypeEnum.Cad3D, ApplicationTypeEnum.Revit, ApplicationTypeEnum.Web3D, 
                ApplicationTypeEnum.Word, ApplicationTypeEnum.Excel, ApplicationTypeEnum.Other })]
    public sealed class Dwg3DModel : IObjectItem, ISetDocument, DwgDocument.IDwgDocument
    {
        // Resolved from the platform container in the constructor, so every instance needs that
        // service registered, including instances built by the creator and the serializer.
        private readonly ICwCadDocService _cwCadDocService;

        /// <summary>
        /// Путь к файлу AutoCAD
        /// </summary>
        public string DwgModelPath { get; private set; } = string.Empty;

        static Dwg3DModel()
        {
            // Отключаем команду открытия представлений для 3D модели
            OpenViewCommand.NotSupportedDocs.Add(typeof(Dwg3DModel));
            // Отключаем команду исключения из проекта для 3D модели
            ExcludeItemCommand.NotSupportedDocs.Add(typeof(Dwg3DModel));
        }
        
        public Dwg3DModel() =>
            _cwCadDocService = CwPlatform.ResolveNotNull<ICwCadDocService>();
        
        public bool CreateNew()
        {
            return true;
        }

        public void SaveAs(string path)
        {
        }

        public void Open(string path)
        {
            // Only stores the path; the drawing itself is opened later, by Activate.
            DwgModelPath = path;
        }

        public void Activate()
        {
            try
            {
                // With an empty path, the empty string is passed straight to the service, because
                // Open has not been called yet.
                _cwCadDocService.ActivateAcadDrawing(DwgModelPath);
            }
            catch (Exception err)
            {
                // The exception is logged with the drawing path and then swallowed, so callers of
                // Activate never see the failure.
                ExceptionLogger.Log(err, $"Document {DwgModelPath} could not be opened.");
            }
        }

        // Returns an empty string rather than the type name.
        public override string ToString() => string.Empty;
        private void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
        #region Реализация IObjectItem

        public event EventHandler Changed;

        public IDocument Document { get; set; }

        public void SetDocument(IDocument document)
        {
            Document = document;
            // A null document is accepted and stored; only a non-null document gets its display
            // text set to the localized 3D model label.
            if (document != null)
                document.Text = CadToolwareLocalizationDictionary.MODEL3D.GetLocalizedString();
        }

        // Constant true, regardless of any state in this class.
        public bool IsDirty => true;

        #endregion // IObjectItem
    }
    
    public sealed class Dwg3DModelCreator : IObjectCreator
    {
        /// <inheritdoc />
        public object Create()
        {
            var dwg3DModel = new Dwg3DModel();
            if (dwg3DModel.CreateNew())
            {
                return dwg3DModel;
            }

            return null;
        }
    }
    
    /// <summary>
    /// Объект-сериализатор для документа 3DModel
    /// </summary>
    public class Dwg3DModelSerializer : IObjectSerializer
    {
        /// <summary>
        /// Сохраняет документ в файл
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <param name="item">Объект документа 3DModel</param>
        public void Serialize(string path, object item)
        {
            (item as Dwg3DModel).SaveAs(path);
        }
        /// <summary>
        /// Создает объект <see cref="Dwg3DModel"/> по пути
        /// </summary>
        /// <param name="path">Путь к файлу</param>
        /// <returns>Объект <see cref="Dwg3DModel"/></returns>
        public object Deserialize(string path)
        {
            // Deserialization builds a fresh instance and records the path; no file content is
            // read here.
            var d = new Dwg3DModel();
            d.Open(path);
            return d;
        }
    }
}
