using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    /// <summary>
    /// Picks an electrical sub-network; selection happens on screen first, then the result is read
    /// with GetSubNet.
    /// </summary>
    [NativeComponent]
    public interface IWsSubNetExtractor : IWlAppModuleComponent
    {
        /// <summary>
        /// Интерактивный выбор подсети
        /// </summary>
        ErrCode SelectSubNetOnScreen();

        /// <summary>
        /// Вернуть выбранную подсеть
        /// </summary>
        /// <param name="startIds">Id аггрегатов и входов выключателей</param>
        /// <param name="netIds">Id узлов в подсети</param>
        ErrCode GetSubNet([MarshalAsPrisarixArray(NativeArrayType.Std_Vector_ObjectId, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")][Ref]ObjectId[] startIds, [MarshalAsPrisarixArray(NativeArrayType.Std_Vector_ObjectId, "CwCenterCore.dll", "CreateObjectIdArray", "DeleteObjectIdArray")]out ObjectId[] netIds);

        /// <summary>
        /// Учитывать элементы при нахождении подсети
        /// </summary>
        ErrCode SetIsSubNetThroughElements(bool value);
    }
}
