using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Binds highlighting and console prompts. Id arrays are converted to native arrays by the
    /// CreateGlobalIdArray and DeleteGlobalIdArray helpers of CwCenterCore.dll on every call, so
    /// the two entry points must stay paired.
    /// </summary>
    [NativeComponent]
    public interface IAcadHighlightManager : IWlAppModuleComponent
    {
        /// <summary>
        /// Подсветить объекты (объекты перемещены в апертуру при этом)
        /// </summary>
        /// <param name="objIds">идентификаторы объектов</param>
        /// <param name="r">красный цвет</param>
        /// <param name="g">зеленый цвет</param>
        /// <param name="b">синий цвет</param>
        [Function(Name = "HighlightObjects", Type = FunctionType.MANAGED)]
        ErrCode HighlightObjects(
            [Ref]
            [MarshalAsPrisarixArray(NativeArrayType.STD_ARRAY_CLASS, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]
            GlobalId[] objIds,
            int r, int g, int b);

        /// <summary>
        /// Подсветить объекты (объекты не перемещены в апертуру при этом)
        /// </summary>
        /// <param name="objIds">идентификаторы объектов</param>
        /// <param name="r">красный цвет</param>
        /// <param name="g">зеленый цвет</param>
        /// <param name="b">синий цвет</param>
        [Function(Name = "HighlightObjectsWithOlds", Type = FunctionType.MANAGED)]
        ErrCode HighlightObjectsWithOlds(
            [Ref]
            [MarshalAsPrisarixArray(NativeArrayType.STD_ARRAY_CLASS, "CwCenterCore.dll", "CreateGlobalIdArray", "DeleteGlobalIdArray")]
            GlobalId[] objIds,
            int r, int g, int b);

        /// <summary>
        /// Отменить подсвечивание для всех подсвеченных объектов
        /// выставляет также цвет наложения 255,0,0
        /// </summary>
        [Function(Name = "UnhighlightObjects", Type = FunctionType.MANAGED)]
        ErrCode UnhighlightObjects();


        /// <summary>
        /// Выводит сообщение в консоль AutoCad, ждет, пока
        /// пользователь не введет что-либо.
        /// Возможные ошибки:
        /// Rs_OK - без ошибок
        /// RS_AcadPromtErr - пользователь прервал работу
        /// </summary>
        /// <param name="prompt">Сообщение пользователю</param>
        [Function(Name = "Waiting_Result", Type = FunctionType.MANAGED)]
        ErrCode WaitUserResponce([Ref][MarshalAsPrisarixString]string prompt);

        /// <summary>
        /// Выводит сообщение в консоль AutoCad
        /// </summary>
        [Function(Name = "PrintConsole", Type = FunctionType.MANAGED)]
        void AcadConsolePrint([Ref][MarshalAsPrisarixString]string prompt);
        /// <summary>
        /// Запрос у пользователя действительного числа.
        /// </summary>
        /// <param name="prompt">Приглашение к вводу.</param>
        /// <returns>Числовый результат привиденного с двойной точностью.</returns>
        [Function(Name = "ConsoleGetReal_3", Type = FunctionType.MANAGED)]
        double AcadGetReal([Ref][MarshalAsPrisarixString]string prompt);
        /// <summary>
        /// Asks for free text; the reply comes back in output as a marshalled string.
        /// </summary>
        [Function(Name = "AcadGetUserInput", Type = FunctionType.MANAGED)]
        void AcadGetUserInput([Ref][MarshalAsPrisarixString]string prompt, [MarshalAsPrisarixString]out string output);
        /// <summary>
        /// Asks for a real number and returns the error code separately, so a cancelled prompt can
        /// be told apart from a valid value; the ConsoleGetReal_3 overload returns the bare double
        /// and gives no such signal.
        /// </summary>
        [Function(Name = "_AcadGetReal", Type = FunctionType.MANAGED)]
        ErrCode AcadGetReal([Ref][MarshalAsPrisarixString]string prompt, out double output);
        /// <summary>
        /// Запрос у пользователя действительного числа.
        /// </summary>
        /// <param name="prompt">Приглашение к вводу.</param>
        /// <param name="keyWords">Список ключевых слов разделенных пробелами.</param>
        /// <param name="output">Запрашиваемое действительное число.</param>
        /// <param name="keyWordIndex">Индекс ключевого слова, набранного пользователем.</param>
        /// <returns>Код ошибки</returns>
        [Function(Name = "ConsoleGetReal_4", Type = FunctionType.MANAGED)]
        ErrCode AcadGetReal([Ref][MarshalAsPrisarixString]string prompt, [Ref]
           [MarshalAsPrisarixString]string keyWords, out double output, out int keyWordIndex);
        /// <summary>
        /// Запрос у пользователя произвольного набора символов и пробелов.
        /// </summary>
        /// <param name="prompt">Приглашение к вводу</param>
        /// <param name="output">Строка введенная пользователем.</param>
        [Function(Name = "Get_User_Input", Type = FunctionType.MANAGED)]
        void AcadGetUserInputWithSpaces([Ref][MarshalAsPrisarixString]string prompt,
            [MarshalAsPrisarixString]out string output);
    }
}
