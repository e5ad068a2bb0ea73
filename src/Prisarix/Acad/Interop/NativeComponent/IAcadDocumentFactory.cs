using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.Acad.Interop.Interface;

namespace  Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Интерфейс фабрики документов
    /// </summary>
    [NativeComponent]
    public interface IAcadDocumentFactory : IWlAppModuleComponent
    {
        /// <summary>
        /// Метод создает документ согласно конфигурации и заполняет его
        /// </summary>
        /// <returns>Умная ссылка на документ(базу данных)</returns>
        [Function(Name = "MakeDocument", Type = FunctionType.MANAGED)]
        CwDocumentPtr MakeDocument();

        /// <summary>
        /// Метод создает документ согласно конфигурации и заполняет его. После 
        /// выполнения генерируется событие.
        /// </summary>
        /// <returns>Интерфейс документа</returns>
        [Function(Name = "MakeDocumentCashe", Type = FunctionType.MANAGED)]
        ICwDocument MakeDocumentCashe(); 

        /// <summary>
        /// Метод получение кэшированного текущего документа
        /// </summary>
        /// <returns>Интерфейс документа</returns>
        [Function(Name = "CurDocumentCashe", Type = FunctionType.MANAGED)]
        ICwDocument CurDocumentCashe();

        /// <summary>
        /// Метод удаления документа из кэша по его интерфейсу
        /// </summary>
        /// <param name="pDoc">Интерфейс документа</param>
        [Function(Name = "RemoveFromCash", Type = FunctionType.MANAGED)]
        void RemoveFromCashe(ICwDocument pDoc);

        /// <summary>
        /// ToPage, ToPoint, ToText, ToLine, ToBlock and ToTable each take a generic widget and
        /// return the same object under a narrower interface; each maps to its own native entry
        /// point named after the target type.
        /// </summary>
        [Function(Name = "ToPage", Type = FunctionType.MANAGED)]
        IPage ToPage(IWidget widget);

        /// <summary>
        /// Narrows a widget to IPoint through the native ToPoint entry point.
        /// </summary>
        [Function(Name = "ToPoint", Type = FunctionType.MANAGED)]
        IPoint ToPoint(IWidget widget);

        /// <summary>
        /// Narrows a widget to IText through the native ToText entry point.
        /// </summary>
        [Function(Name = "ToText", Type = FunctionType.MANAGED)]
        IText ToText(IWidget widget);

        /// <summary>
        /// Narrows a widget to ILine through the native ToLine entry point.
        /// </summary>
        [Function(Name = "ToLine", Type = FunctionType.MANAGED)]
        ILine ToLine(IWidget widget);

        /// <summary>
        /// Narrows a widget to IBlock through the native ToBlock entry point.
        /// </summary>
        [Function(Name = "ToBlock", Type = FunctionType.MANAGED)]
        IBlock ToBlock(IWidget widget);

        /// <summary>
        /// Narrows a widget to ITable through the native ToTable entry point.
        /// </summary>
        [Function(Name = "ToTable", Type = FunctionType.MANAGED)]
        ITable ToTable(IWidget widget);
    }
}
