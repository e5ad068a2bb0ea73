using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.Interop.SmartPtr;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Binds native database-stack operations of the host module. File names cross the boundary as
    /// ANSI strings, so characters outside the active code page may not survive the conversion; the
    /// document service below passes UTF8 instead.
    /// </summary>
    [NativeComponent]
    public interface IAcadDBSetter : IWlAppModuleComponent
    {
        /// <summary>
        /// Создать базу чертежа по шаблону
        /// </summary>
        /// <param name="fileName">Имя создаваемого файла чертежа</param>
        /// <param name="templName">Имя файла-шаблона чертежа</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "_CopyDataBase", Type = FunctionType.MANAGED)]
        ErrCode CopyDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName, [MarshalAsPrisarixString(NativeStringType.ANSI)] string templName);

        /// <summary>
        /// Создание рабочего чертежа с чертежа рабочего содержимого или форматки
        /// </summary>
        /// <param name="fileName">имя создаваемого файла чертежа</param>
        /// <param name="templName">имя файла шаблона форматки (если isDwg == false), либо имя файла - чертежа рабочего содержимого без расширения (если isDwg == true)</param>
        /// <param name="isDwg">true - если создаётся файл рабочего содержимого, false - файл форматки</param>
        /// <returns>код результата операции</returns>
        [Function(Name = "NewDB_IADBS", Type = FunctionType.MANAGED)]
        ErrCode NewDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName, [MarshalAsPrisarixString(NativeStringType.ANSI)] string templName, bool isDwg);

        /// <summary>
        /// Создание рабочего чертежа с чертежа рабочего содержимого или форматки
        /// </summary>
        /// <param name="fileName">имя создаваемого файла чертежа</param>
        /// <param name="pOrigDb">указатель на базу шаблона форматки (если isDwg == false), либо имя файла - чертежа рабочего содержимого без расширения (если isDwg == true)</param>
        /// <param name="isDwg">true - если создаётся файл рабочего содержимого, false - файл форматки</param>
        /// <returns>код результата операции</returns>
        [Function(Name = "_NewDB2", Type = FunctionType.MANAGED)]
        ErrCode NewDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName, nint pOrigDb, bool isDwg);

        /// <summary>
        /// Открытие базы постоянного чертежа
        /// </summary>
        /// <param name="fileName">имя файла чертежа</param>
        /// <param name="write">признак открытия на запись</param>
        /// <param name="isDwg">true - если открывается рабочее содержимое, false - если форматка</param>
        /// <returns>код результата операции</returns>
        [Function(Name = "OpenDataBase_1", Type = FunctionType.MANAGED)]
        ErrCode OpenDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName, bool write, bool isDwg);


        /// <summary>
        /// Закрытие базы постоянного чертежа
        /// </summary>
        /// <param name="filename">имя файла базы</param>
        /// <returns>код результата операции</returns>
        [Function(Name = "CloseDataBase_1", Type = FunctionType.MANAGED)]
        ErrCode CloseDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string filename);

        /// <summary>
        /// Сохранение базы постоянного чертежа без нотификации
        /// </summary>
        /// <remarks>Не нуждается в обращении DocumentLock, т.к. ресурс чертежа уже был захвачен при открытии</remarks>
        /// <param name="filename">Имя сохраняемого файла чертежа (В том числе формата)</param>
        /// <returns>Код результата</returns>
        [Function(Name = "SaveDataBase", Type = FunctionType.MANAGED)]
        ErrCode SaveDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string filename);
        /// <summary>
        /// Для кэширования индексов новых открытых баз
        /// </summary>
        /// <param name="fileName">имя базы</param>
        /// <param name="id">индекс базы</param>
        /// <returns>код результата операции</returns>
        [Function(Name = "SetInxToDataBase", Type = FunctionType.MANAGED)]
        ErrCode SetIndexToDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName, [Ref] int id);

        /// <summary>
        /// Получить из кэша индекс базы по её имени
        /// </summary>
        /// <param name="fileName">имя базы</param>
        /// <param name="id">ВЫХОДНОЙ ПАРАМЕТР - индекс базы</param>
        [Function(Name = "GetInxToDataBase", Type = FunctionType.MANAGED)]
        ErrCode GetIndexToDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName, out int id);

        /// <summary>
        /// Установка текущей базы по имени
        /// </summary>
        /// <param name="fileName">Имя дваграммы</param>
        /// <returns>Код результата операции</returns>
        [Function(Name = "SetDataBase_1", Type = FunctionType.MANAGED)]
        ErrCode SetDataBase([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName);

        /// <summary>
        /// Makes the database with the given cached index current; the index is the one stored by
        /// SetIndexToDataBase or returned by GetIndexToDataBase, not a file name.
        /// </summary>
        [Function(Name = "SetCurDB_0", Type = FunctionType.MANAGED)]
        ErrCode SetDataBase(int id);

        /// <summary>
        /// Сбросить текущую базу
        /// </summary>
        /// <returns>Код результата операции</returns>
        [Function(Name = "_RemDataBase", Type = FunctionType.MANAGED)]
        ErrCode RemDataBase();

        /// <summary>
        /// Обратиться в стек и проверить лежит ли там данная база
        /// </summary>
        /// <param name="fileName">Имя базы по которой ведём поиск</param>
        /// <returns>True - если найдена, False - в противном случае</returns>
        [Function(Name = "IsExistBase", Type = FunctionType.MANAGED)]
        bool IsOpenedDB([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName);
        /// <summary>
        /// Обратиться в стек и проверить лежит ли там данная база
        /// </summary>
        /// <param name="id">Индекс базы по которой ведём поиск</param>
        /// <returns>True - если найдена, False - в противном случае</returns>
        [Function(Name = "IsExistBase2", Type = FunctionType.MANAGED)]
        bool IsOpenedDB(int id);
        /// <summary>
        /// Определяет, является ли открытый чертеж текущим
        /// </summary>
        [Function(Name = "_IsCurrentDoc")]
        bool IsCurrentDoc();
        /// <summary>
        /// метод сообщает имя текущего оригинала
        /// </summary>
        /// <param name="name">умя активного варианта</param>
        [Function(Name = "GetCurrentPaperName", Type = FunctionType.MANAGED)]
        void GetCurrentPaperName([MarshalAsPrisarixString] out string name);

        /// <summary>
        /// Returns the identifier of the current paper, the numeric counterpart of
        /// GetCurrentPaperName.
        /// </summary>
        [Function(Name = "GetCurrentPaperId", Type = FunctionType.MANAGED)]
        int GetCurrentPaperId();

        /// <summary>
        /// Метод сообщает идентификатор текущей базы данных
        /// </summary>
        /// <returns>Идентификатор базы</returns>
        [Function(Name = "GetCurrentDataBaseIndex", Type = FunctionType.MANAGED)]
        int GetCurrentDataBaseIndex();
        /// <summary>
        /// Проверка на наличие в стеке баз
        /// </summary>
        void CheckDbStackOnEmpty();

        /// <summary>
        /// Получить указатель на текущую базу чертежа.
        /// </summary>
        /// <returns>Указатель на текущую базу данных.</returns>
        CadDatabasePtr GetDB();

        /// <summary>
        /// Looks up a database by file name instead of taking the current one. It has no Function
        /// attribute, unlike the bound members, so it does not name a native entry point the way
        /// they do.
        /// </summary>
        CadDatabasePtr GetDB([MarshalAsPrisarixString(NativeStringType.ANSI)] string fileName);

        /// <summary>
        /// определение базы для закрытия
        /// </summary>
        [Function(Name = "Get_Closing_CDB", Type = FunctionType.MANAGED)]
        CadDatabasePtr GetDBEx();

        /// <summary>
        /// Начинает процесс закрытия открытой базы данных
        /// </summary>
        /// <param name="pDwg">Указатель на базу данных, которая готовится к закрытию.</param>
        [Function(Name = "Invalidate_CDB", Type = FunctionType.MANAGED)]
        void BeginClose([Ref] CadDatabasePtr pDwg);

        /// <summary>
        /// Уничтожить все баз, кроме рабочйей
        /// </summary>
        void CloseExAll();

        /// <summary>
        /// Уничтожить все базы, кроме рабочей и указанной
        /// </summary>
        [Function(Name = "Invalidate_CDB_1", Type = FunctionType.MANAGED)]
        void CloseExAll(nint dbToBeClosed);

        /// <summary>
        /// Уничтожить базу форматки с данным именем
        /// </summary>
        [Function(Name = "Invalidate_CDB_2", Type = FunctionType.MANAGED)]
        void CloseEx([MarshalAsPrisarixString(NativeStringType.ANSI)] string paperName);
    }
}
