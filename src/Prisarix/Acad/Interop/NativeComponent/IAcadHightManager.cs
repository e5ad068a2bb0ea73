using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{

    /// <summary>
    /// Binds elevation queries and the conversion between model space size and host size.
    /// </summary>
    [NativeComponent]
    public interface IAcadHightManager : IWlAppModuleComponent
    {
        /// <summary>
        /// Asks the user for an elevation under the given caption. isConn and connHeight pass the
        /// connection state and its height to the native side; what it does with them is decided
        /// there.
        /// </summary>
        [Function(Name = "QueryZ", Type = FunctionType.MANAGED)]
        double QueryZ([Ref][MarshalAsPrisarixString]string caption, bool isConn, double connHeight);
        /// <summary>
        /// Преобразовать размер из пространства системы координат в пространство системы координат САПР
        /// </summary>
        /// <param name="spaceSize">размер в пространстве системы координат</param>
        /// <returns>размер в пространстве системы координат САПР</returns>
        [Function(Name = "SpaceToAcad", Type = FunctionType.MANAGED)]
        double GetAcadValueFromSpace(double spaceSize);

        /// <summary>
        /// Преобразовать размер из пространства системы координат САПР в пространство системы координат
        /// </summary>
        /// <param name="acadSize">размер в пространстве системы координат САПР</param>
        /// <returns>размер в пространстве системы координат</returns>
        [Function(Name = "AcadToSpace", Type = FunctionType.MANAGED)]
        double GetSpaceValueFromAcad(double acadSize);

        /// <summary>
        /// Устанавливает режим функции ведения высотной отметки
        /// 0-свободный,1-переключение,2-связанная
        /// </summary>
        [Function(Name = "SetHDlgMode", Type = FunctionType.MANAGED)]
        void SetHDlgMode(int mode);
        /// <summary>
        /// Получить режим функции ведения высотной отметки
        /// </summary>
        /// <returns>0-свободный,1-переключение,2-связанная</returns>
        [Function(Name = "GetHDlgMode", Type = FunctionType.MANAGED)]
        int GetHDlgMode();
        /// <summary>
        /// Получить угол поворота направления трубы, визуализации в текстовом наборе
        /// </summary>
        /// <param name="angle">угол поворота направления трубы, визуализации в текстовом наборе</param>
        [Function(Name = "GetRotationAngle", Type = FunctionType.MANAGED)]
        ErrCode GetRotationAngle(out double angle);
    }
}
