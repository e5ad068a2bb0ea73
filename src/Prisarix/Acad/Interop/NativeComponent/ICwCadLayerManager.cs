/*
 * Declares the layer operations of a native application-module component. These create and look up
 * layers, convert between names and ObjectIds, and read or write visibility, color, line weight,
 * plot state and lock state. Most members identify a layer by a name marshalled as a handle
 * string, and a few identify it by ObjectId. Setters generally have a matching getter that returns
 * the value through out parameters. ErrCode-returning members report status, while the plot-state,
 * saved-color and visibility-flag members are void or bool and report none.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwCadLayerManager : IWlAppModuleComponent
    {
        /// <summary>
        /// The connector-layer members take no name, and each Create call has a matching Get call
        /// that returns that layer's ObjectId through lId.
        /// </summary>
        ErrCode CreateHideConnectorLayer();
        ErrCode CreateDirConnectorLayer();
        ErrCode GetHideConnectorLayer(out ObjectId lId);
        ErrCode GetDirConnectorLayer(out ObjectId lId);
        ErrCode ObtainLayerId(out ObjectId id,
                             [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string name);
        ErrCode AddLayer([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string lName,
                        out ObjectId lId,
                        bool isPrintable);
        ErrCode GetLayerId([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string lName,
                         out ObjectId lId);
        ErrCode GetLayerName(ObjectId lId,
                            [MarshalAsPrisarixString(NativeStringType.HandleString)] out string lName);
        ErrCode SetLayerVisibility([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string lName,
                                  bool visMode);
        ErrCode GetLayerVisibility([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string lName,
                                  out bool visMode);
        ErrCode IsLayer([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string lName);

        /// <summary>
        /// Color is passed as three separate int components, and nothing in the signature limits
        /// their range. GetLayerColor hands them back in the same r, g, b order.
        /// </summary>
        ErrCode SetLayerColor([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string name,
                           int r,
                           int g,
                           int b);
        ErrCode GetLayerColor([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string name,
                           out int r,
                           out int g,
                           out int b);

        ErrCode SetLayerWeight([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName,
                              int weight);
        ErrCode GetLayerWeight([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName,
                              out int weight);
        bool IsLayerPlotable(ObjectId layerId);
        /// <summary>
        /// SetLayerPlotable is overloaded by ObjectId and by name. Reading is split between
        /// IsLayerPlotable, which takes an ObjectId and returns a bool, and GetLayerPlotable, which
        /// takes a name and uses an out parameter.
        /// </summary>
        void SetLayerPlotable(ObjectId layerId,
                              bool isPlotable);
        void SetLayerPlotable([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName,
                              bool isPlotable);
        void GetLayerPlotable([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName,
                              out bool isPlotable);

        void GetCurrentDwgLayerList([MarshalAsPrisarixArray(NativeArrayType.PrisarixStringArray,
                    "CwCenterCore.dll",
                    "CreateCstrArray",
                    "DeleteCstrArray")] out string[] layerList);
        ErrCode UnlockLayer([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string lName);
        ErrCode UnlockLayer([Ref] ObjectId lId);
        /// <summary>
        /// SaveLayerColor and SetSavedLayerColor are paired by name only. Both are void and take
        /// just the layer name, so this interface does not enforce calling one before the other.
        /// </summary>
        void SaveLayerColor([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName);
        void SetSavedLayerColor([Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName);

        void SetLayerVisibilityFlag(bool flag);
        ErrCode GetCurrentLayer(int paperId, [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] out string lName);
    }
}
