using Prisarix.Platform.Localization;

namespace Prisarix.CAE.Module.TraceRouter
{
    /// <summary>
    /// Тексты свойств опций трассы по наклонной.
    /// </summary>
    [LocalizationEnum("CommandsResources")]
    public enum CommandsResources
    {
        /// <summary>Высота первой точки</summary>
        [DefaultLocalizeValue("Высота первой точки")]
        Pipe5Text,

        /// <summary>Высота последней точки</summary>
        [DefaultLocalizeValue("Высота последней точки")]
        Pipe6Text,

        /// <summary>Уклон в градусах</summary>
        [DefaultLocalizeValue("Уклон в градусах")]
        Pipe7Text,

        /// <summary>Уклон в тангенсе</summary>
        [DefaultLocalizeValue("Уклон в тангенсе")]
        Pipe8Text,
    }

    /// <summary>
    /// Тексты команды трассировки по наклонной.
    /// </summary>
    [LocalizationEnum("RouteTraceCommand")]
    public enum RouteTraceCommand
    {
        /// <summary>Способ расчета наклонной</summary>
        [DefaultLocalizeValue("Способ расчета наклонной")]
        DrawSlopeModeText,
    }
}
