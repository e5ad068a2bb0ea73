using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.NativeComponent
{

    /// <summary>
    /// Binds layout and display settings stored on the native side. Its SetHDlgMode and GetHDlgMode
    /// bind the same native names as IAcadHightManager, so both interfaces read and write the same
    /// value range.
    /// </summary>
    [NativeComponent]
    public interface IAcadSettingManager : IWlAppModuleComponent
    {
        /// <summary>
        /// Вернуть режим прокладки
        /// </summary>
        /// <returns>Режим прокладки</returns>
        [Function(Name = "GetTrunkMode", Type = FunctionType.MANAGED)]
        int GetTrunkMode();
        /// <summary>
        /// Установить режим прокладки
        /// </summary>
        /// <param name="isTrunk">true-ветвевой,false-магистральный</param>
        [Function(Name = "SetTrunkMode", Type = FunctionType.MANAGED)]
        void SetTrunkMode(bool isTrunk);



        /// <summary>
        /// Установить критерий вычисления присоединителя пересечения трубопровода сооружения.
        /// =0 - по схеме, =1 - по минимальной сумме длин
        /// </summary>
        [Function(Name = "SetConnAngleMode", Type = FunctionType.MANAGED)]
        void SetConnectorAngleMode(int mode);
        /// <summary>
        /// Получить критерий вычисления присоединителя пересечения трубопровода сооружения
        /// =0 - по схеме, =1 - по минимальной сумме длин
        /// </summary>
        [Function(Name = "GetConnAngleMode", Type = FunctionType.MANAGED)]
        int GetConnectorAngleMode();

        /// <summary>
        /// Установить режим диалога присоединителя пересечения трубопровода сооружения
        /// </summary>
        [Function(Name = "SetConnAngleDlg", Type = FunctionType.MANAGED)]
        void SetConnectorAngleDlg(int mode);
        /// <summary>
        /// Получить режим диалога присоединителя пересечения трубопровода сооружения
        /// </summary>
        [Function(Name = "GetConnAngleDlg", Type = FunctionType.MANAGED)]
        int GetConnectorAngleDlg();

        /// <summary>
        /// Установить режим привязки к объектам трубопроводного графа
        /// =0 - обычная,=1 - центр,=2 - инверсия
        /// </summary>
        [Function(Name = "SetWoOsnapMode", Type = FunctionType.MANAGED)]
        void SetWoOsnapMode(int mode);
        /// <summary>
        /// Установить режим привязки к объектам трубопроводного графа
        /// =0 - обычная,=1 - центр,=2 - инверсия
        /// </summary>
        [Function(Name = "GetWoOsnapMode", Type = FunctionType.MANAGED)]
        int GetWoOsnapMode();

        /// <summary>
        /// Устанавливает режим функции ведения высотной отметки
        /// 0-свободный,1-переключение,2-связанная
        /// </summary>
        [Function(Name = "SetHDlgMode", Type = FunctionType.MANAGED)]
        void SetHDlgMode(int mode);
        /// <summary>
        /// Получить режим функции ведения высотной отметки
        /// 0-свободный,1-переключение,2-связанная
        /// </summary>
        [Function(Name = "GetHDlgMode", Type = FunctionType.MANAGED)]
        int GetHDlgMode();


        /// <summary>
        /// Установить режим подсветки соединений
        /// =0-не подсвечивать, =1-подсвечивать
        /// </summary>
        [Function(Name = "SetCpVisConnMode", Type = FunctionType.MANAGED)]
        void SetCpVisConnMode(int mode);
        /// <summary>
        /// Установить режим подсветки элементов конструкции
        /// =0-не подсвечивать, =1-подсвечивать
        /// </summary>
        [Function(Name = "SetCpVisElemMode", Type = FunctionType.MANAGED)]
        void SetCpVisElemMode(int mode);


        /// <summary>
        /// Получить режим подсветки соединений
        /// =0-не подсвечивать, =1-подсвечивать
        /// </summary>
        [Function(Name = "GetCpVisConnMode", Type = FunctionType.MANAGED)]
        int GetCpVisConnMode();
        /// <summary>
        /// Получить режим подсветки элементов конструкции
        /// =0-не подсвечивать, =1-подсвечивать
        /// </summary>
        
        [Function(Name = "GetCpVisElemMode", Type = FunctionType.MANAGED)]
        int GetCpVisElemMode();
    }
}
