using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.Interop.Interface;
using Prisarix.Acad.Interop.SmartPtr;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Binds drawing document operations of the host. File names here pass both with default
    /// marshalling and with UTF8, depending on the entry; the encoding of each must be kept as
    /// declared.
    /// </summary>
    [NativeComponent]
    public interface ICwCadDocService : IWlAppModuleComponent
    {
        /// <summary>
        /// Метод создает рабочий чертеж по имени 
        /// </summary>
        /// <param name="fileName">Имя файла чертежа с расширением</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "OpenAcadDrawing", Type = FunctionType.MANAGED)]
        ErrCode OpenAcadDrawing([Ref][MarshalAsPrisarixString]string fileName);
        /// <summary>
        /// Закрыть рабочий чертеж по имени 
        /// </summary>
        /// <param name="fileName">Имя файла, с указанием расширения</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "_CloseAcadDrawing", Type = FunctionType.MANAGED)]
        ErrCode CloseAcadDrawing([Ref][MarshalAsPrisarixString]string fileName);
        /// <summary>
        /// Делает чертеж, открытый по имени, активным, при этом возможно его вывод на екран, если чертеж 
        /// уже выведен на екран, то работа не выполняется.
        /// </summary>
        /// <param name="fileName">Имя файла с расширением</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "ActivateAcadDrawing", Type = FunctionType.MANAGED)]
        ErrCode ActivateAcadDrawing([Ref]
            [MarshalAsPrisarixString(NativeStringType.UTF8)]
            string fileName);
        /// <summary>
        /// Метод проверки существует ли файл чертежа по имени
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <returns>true если существует</returns>
        [Function(Name = "IsDrawningOpened", Type = FunctionType.MANAGED)]
        bool IsDrawningOpened([Ref][MarshalAsPrisarixString]string fileName);
        /// <summary>
        /// Закрыть текущий файл чертежа
        /// </summary>
        /// <returns>Код результата операции</returns>
        [Function(Name = "CloseCurrentDwg", Type = FunctionType.MANAGED)]
        ErrCode CloseCurrentDwg();
        /// <summary>
        /// Сохранить текущий активный файл чертежа под заданным именем
        /// </summary>
        /// <param name="fileName">Имя под которым сохранять файл</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "SaveCurrentDwgAs", Type = FunctionType.MANAGED)]
        ErrCode SaveCurrentDwgAs([Ref]
            [MarshalAsPrisarixString(NativeStringType.UTF8)]
            string fileName);
        /// <summary>
        /// Получить название текущего активного чертежа
        /// </summary>
        /// <returns>Код результата операции</returns>
        [Function(Name = "GetCurrentDwg", Type = FunctionType.MANAGED)]
        ErrCode GetCurrentDwg([MarshalAsPrisarixString(NativeStringType.UTF8)]
            out string fileName);
        /// <summary>
        /// Проверить можно ли выполнить операции с чертежом, или он занят в данный момент
        /// </summary>
        /// <returns>Доступность</returns>
        [Function(Name = "IsQuiescentState", Type = FunctionType.MANAGED)]
        bool IsQuiescentState();
        /// <summary>
        /// Проверить можно ли выполнить операции с чертежом по имени, или он занят в данный момент
        /// </summary>
        /// <param name="fileName">имя оригинала</param>
        /// <returns>Доступность</returns>
        [Function(Name = "IsQuiescentState_1", Type = FunctionType.MANAGED)]
        bool IsQuiescentState([Ref]
            [MarshalAsPrisarixString(NativeStringType.UTF8)]
            string fileName);

        /// <summary>
        /// Создать база данных по шаблону
        /// </summary>
        /// <param name="isDefault">признак создания базы по умолчанию</param>
        /// <param name="isDocument">признак ассоциации базы с чертежом</param>
        /// <returns>Указатель на созданную базу</returns>
        [Function(Name = "CreateCadDatabase_0", Type = FunctionType.MANAGED)]
        CadDatabasePtr CreateCadDatabase(bool isDefault, bool isDocument);

        /// <summary>
        /// Создать база данных по шаблону существующей базы
        /// </summary>
        /// <param name="pOrigDb">Указатель на базу</param>
        /// <param name="isDocument">признак создания базы по умолчанию</param>
        /// <returns>Указатель на созданную базу</returns>
        [Function(Name = "CreateCadDatabase_1", Type = FunctionType.MANAGED)]
        CadDatabasePtr CreateCadDatabase(nint pOrigDb, bool isDocument);

        /// <summary>
        /// Получить захватчик ресурса DocumentLock по базе чертежа
        /// </summary>
        [Function(Name = "GetDocLockWrp", Type = FunctionType.MANAGED)]
        ICadDocLockWrp GetDocLockWrp([Ref] CadDatabasePtr cadDatabase);

        /// <summary>
        /// Сохранение активного чертежа
        /// </summary>
        /// <remarks>Не нуждается в DocumentLock, т.к. ресурс был захвачен ранее при открытии чертежа</remarks>
        /// <param name="pDb">База текущего темплейта</param>
        /// <param name="fileName">Имя файла чертежа</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "SaveAcadDrawing", Type = FunctionType.MANAGED)]
        ErrCode SaveAcadDrawing([Ref] CadDatabasePtr pDb,
            [Ref]
            [MarshalAsPrisarixString(NativeStringType.UTF8)]
            string fileName);
        /// <summary>
        /// Получить базу данных, связанную с чертежом с указанным именем
        /// </summary>
        /// <param name="fileName">Имя файла чертежа</param>
        /// <returns>База данных открытого документа</returns>
        [Function(Name = "GetAcadDrawingBase", Type = FunctionType.MANAGED)]
        CadDatabasePtr GetAcadDrawingBase([Ref]
            [MarshalAsPrisarixString(NativeStringType.UTF8)]
            string fileName);

        /// <summary>
        /// Проверить открыт ли указанный файл чертежа
        /// </summary>
        /// <param name="pDb">Указатель на базу данных чертежа</param>
        /// <returns>Открыт ли файл</returns>
        [Function(Name = "IsDrawningOpened_1", Type = FunctionType.MANAGED)]
        bool IsDrawningOpened([Ref] CadDatabasePtr pDb);

        /// <summary>
        /// Метод сообщает переключился ли чертеж
        /// </summary>
        [Function(Name = "IsDocumentSwitched", Type = FunctionType.MANAGED)]
        bool IsDocumentSwitched();

        /// <summary>
        /// метод возвращает указатель базы текущего чертежа
        /// </summary>
        [Function(Name = "WorkingDatabase", Type = FunctionType.MANAGED)]
        CadDatabasePtr WorkingDatabase();

        /// <summary>
        /// Метод возвращает указатель на активный чертёж
        /// </summary>
        [Function(Name = "CurDocument", Type = FunctionType.MANAGED)]
        CadDocumentPtr CurDocument();
        /// <summary>
        /// Returns the document with the given name, as opposed to CurDocument, which returns the
        /// active one.
        /// </summary>
        [Function(Name = "GetDoc", Type = FunctionType.MANAGED)]
        CadDocumentPtr GetDoc([Ref][MarshalAsPrisarixString]string docName);

        /// <summary>
        /// Записывает информацию о начале операции для возможности отмены всех действий одним вызовом "Отменить"
        /// </summary>
        [Function(Name = "Record_Undo", Type = FunctionType.MANAGED)]
        void RecordUndo();
        /// <summary>
        /// метод проверяющий находимся ли мы в подпрограмме контекста приложения
        /// получает значение свойства "Y" для представления значения "ApplicationContext"
        /// </summary>
        /// <returns>true - находимся в контексте приложения, false - находимся не в контексте приложения</returns>
        [Function(Name = "IsApplicationContext", Type = FunctionType.MANAGED)]
        bool IsApplicationContext();
        /// <summary>
        /// метод создания нового документа в контексте приложения
        /// </summary>
        /// <param name="templateName">имя чертежа не формата</param>
        [Function(Name = "Application_NewDocument", Type = FunctionType.MANAGED)]
        ErrCode AppContextNewDocument([Ref][MarshalAsPrisarixString]string templateName);
        /// <summary>
        /// Метод вызова произвольной функции автокада в контексте приложения
        /// </summary>
        /// <param name="functionPointer">Указатель на функцию</param>
        [Function(Name = "Execute_in_Application_Context", Type = FunctionType.MANAGED)]
        void ExecuteInApplicationContext(nint functionPointer);

        /// <summary>
        /// Zooms the current view to show the full drawing extents.
        /// </summary>
        [Function(Name = "ZoomAll", Type = FunctionType.MANAGED)]
        void ZoomAll();
        /// <summary>
        /// Параллельное проецирование (вид YZX)
        /// </summary>
        [Function(Name = "SetSWISOView", Type = FunctionType.MANAGED)]
        void SetSwisoView();
        /// <summary>
        /// Игорируется ли модальное состояние
        /// </summary>
        /// <returns>true-игнорируется</returns>
        [Function(Name = "_IsModalSpace")]
        bool IsModalSpace();
        /// <summary>
        /// Блокировать документ
        /// </summary>
        [Function(Name = "_LockCurDoc", Type = FunctionType.MANAGED)]
        void LockCurDoc();
        /// <summary>
        /// Разблокировать документ
        /// </summary>
        [Function(Name = "UnLockCurDoc", Type = FunctionType.MANAGED)]
        void UnlockCurDoc();
        /// <summary>
        /// Стиль отображения
        /// </summary>
        [Function(Name = "SetCurDocVisStyle", Type = FunctionType.MANAGED)]
        void SetCurDocVisualStyle(CadVisualStyles visStyle);
        /// <summary>
        /// Активировать вкладку чертёжа автокада по указателю на базу данных
        /// </summary>
        /// <param name="sessionDatabasePtr">Указатель на базу данных</param>
        [Function(Name = "ActivateDrwByDbPtr", Type = FunctionType.MANAGED)]
        ErrCode ActivateDrawingByDatabasePtr(nint sessionDatabasePtr);
    }
}
