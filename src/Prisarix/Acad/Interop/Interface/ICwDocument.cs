using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.Interface
{
    /// <summary>
    /// Интерфейс для работы с листом документа
    /// </summary>
    [NativeAPI]
    public interface ICwDocument : IObject
    {
        /// <summary>
        /// Устанавливает имя документа
        /// </summary>
        /// <param name="name">новое имя документа</param>
        /// <returns>Код ошибки</returns>
        ErrCode SetName([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string name);

        /// <summary>
        /// Выдаёт имя документа
        /// </summary>
        /// <param name="name">имя документа</param>
        void GetName([MarshalAsPrisarixString(NativeStringType.Cstr)] out string name);

        /// <summary>
        /// Устанавливает номер документа
        /// </summary>
        /// <param name="number">новый номер документа</param>
        /// <returns>Код ошибки</returns>
        ErrCode SetNumber(int number);

        /// <summary>
        /// Выдаёт Номер документа
        /// </summary>
        /// <returns>номер документа</returns>
        int GetNumber();

        /// <summary>
        /// Creates a sheet with the given format and punch strings and returns it wrapped in a
        /// PagePtr, so the wrapper owns the reference count.
        /// </summary>
        PagePtr MakePage([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string format, [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string punch);

        /// <summary>
        /// Cached variant of MakePage. It returns a bare IPage instead of a PagePtr, so the caller
        /// balances AddRef and Release itself.
        /// </summary>
        IPage MakePageCashed([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string format, [MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string punch);
        /// <summary>
        /// Creates a sheet from the punch string only; no format is passed. Like MakePage, the
        /// result comes back in a PagePtr.
        /// </summary>
        PagePtr MakePageMs([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string punch);
        /// <summary>
        /// Cached variant of MakePageMs. It returns a bare IPage, so the reference count is the
        /// caller's to manage.
        /// </summary>
        IPage MakePageMsCashed([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string punch);

        /// <summary>
        /// Выдаёт количество листов в документе
        /// </summary>
        /// <returns>Количество листов</returns>
        int GetPageCount();

        /// <summary>
        /// Выдаёт лист по его индексу
        /// </summary>
        /// <param name="id">Индекс листа</param>
        /// <returns>Лист с заданным индексом</returns>
        PagePtr GetPage(int id);

        /// <summary>
        /// Обновляет состояние документа
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode Update();

        /// <summary>
        /// Сохраняет документ в файл
        /// </summary>
        /// <param name="docName">Имя файла</param>
        /// <returns>Код ошибки</returns>
        ErrCode Save([MarshalAsPrisarixString(NativeStringType.Cstr)] [Ref] string docName);

        /// <summary>
        /// Устанавливает границы для отображения на экране находящихся в документе элементов
        /// </summary>
        /// <returns>Код ошибки</returns>
        ErrCode SetCenterExtents();
    }
}
