using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Binds the creation of report tables and designations and the text style settings they use.
    /// </summary>
    [NativeComponent]
    public interface IAcadReportWizard : IWlAppModuleComponent
    {
        /// <summary>
        /// Создание аозначения на чертеже
        /// </summary>
        /// <param name="reportTableDto">Информация о позиционном обозначении для конструкторской спецификации</param>
        /// <returns>Код ошибки</returns>
        [Function(Name = "MakeGenNoteInfo_AcadReportWizard_sdk", Type = FunctionType.MANAGED)]
        ErrCode MakeReport([Ref]ReportTableDto reportTableDto);

        /// <summary>
        /// Создание позиционного обозначения с заполнением формата А4 - рамка, угловой штамп и второй лист
        /// </summary>
        /// <param name="reportTableDto"> Информация о позиционном обозначении для конструкторской спецификации</param>
        /// <param name="tagList">тэги, для 3 листа</param>
        /// <param name="valList">настройки визуализации</param>
        /// <returns>Код ошибки </returns>
        [Function(Name = "MakeGenNoteInfo_AcadReportWizard2", Type = FunctionType.MANAGED)]
        ErrCode MakeReport([Ref]ReportTableDto reportTableDto, 
            [Ref]
            [MarshalAsPrisarixArray(NativeArrayType.STD_POINTER_ARRAY, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
            string[] tagList, 
            [Ref]
            [MarshalAsPrisarixArray(NativeArrayType.STD_POINTER_ARRAY, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
            string[] valList);
        /// <summary>
        /// Получение шрифта визуализации обозначения
        /// </summary>
        /// <param name="name">имя вида стиля</param>
        /// <param name="styleName">стиль</param>
        [Function(Name = "Get_Text_Style", Type = FunctionType.MANAGED)]
        ErrCode GetTextStyle([Ref][MarshalAsPrisarixString]string name, [MarshalAsPrisarixString]out string styleName);
        /// <summary>
        /// Получение высоты текста визуализации обозначения
        /// </summary>
        /// <param name="name">имя вида высоты</param>
        /// <param name="height">высота текста</param>
        [Function(Name = "Get_Text_Height", Type = FunctionType.MANAGED)]
        ErrCode GetTextHeight([Ref][MarshalAsPrisarixString]string name, out double height);

        /// <summary>
        /// Вызов диалога с настройками шрифта визуализации обозначения
        /// </summary>
        [Function(Name = "Set_Diralog_Views", Type = FunctionType.MANAGED)]
        void ShowTextSettings();
    }
}
