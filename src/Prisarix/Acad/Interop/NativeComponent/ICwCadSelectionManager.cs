/*
 * Declares the interactive selection and picking operations of a native application-module
 * component. Results come back through out parameters, mostly as ObjectId arrays described by the
 * CreateObjectIdArray/DeleteObjectIdArray pair from CwCenterCore.dll. Point lists use the
 * WlPoint3d pair and global ids use the GlobalId pair. Overloads differ by whether they take a
 * prompt, keywords, a previous point or an osnap flag. Most members return an ErrCode, while
 * GetGlobalId, GetGlobalIds, BreakUserInput and PauseUserInput report no status.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.NativeComponent
{
    [NativeComponent]
    public interface ICwCadSelectionManager : IWlAppModuleComponent
    {
        /// <summary>
        /// objIds is an input array marshalled with the ObjectId create/delete pair. extensionScale
        /// is a plain double whose range the signature does not restrict.
        /// </summary>
        ErrCode ZoomObjects([Ref]
            [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                "CwCenterCore.dll",
                "CreateObjectIdArray",
                "DeleteObjectIdArray")] ObjectId[] objIds,
            double extensionScale);

        ErrCode SelectEntity(out ObjectId id,
                            [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt);
        /// <summary>
        /// This overload adds a keyWords string and returns dwInput as a uint next to the picked
        /// entity. This interface does not define what the dwInput values mean.
        /// </summary>
        ErrCode SelectEntity(out ObjectId entId,
                            [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt,
                            [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string keyWords,
                            out uint dwInput);

        ErrCode SelectEntitySet([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateObjectIdArray",
                    "DeleteObjectIdArray")] out ObjectId[] ids,
                               [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt);

        ErrCode SelectEntityOnLayer([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                     "CwCenterCore.dll",
                     "CreateObjectIdArray",
                     "DeleteObjectIdArray")] out ObjectId[] selEntIds,
                                  [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string layerName);


        /// <summary>
        /// The caller supplies polygonPts, marshalled with the WlPoint3d create/delete pair, and
        /// passes cross as a plain bool beside it.
        /// </summary>
        ErrCode SelectEntityInsidePolygon(
            [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                     "CwCenterCore.dll",
                     "CreateObjectIdArray",
                     "DeleteObjectIdArray")] out ObjectId[] selObjIds,
                                        [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                      "CwCenterCore.dll",
                      "CreateWlPoint3dArray",
                      "DeleteWlPoint3dArray"), Ref] Point3d[] polygonPts,
                                        bool cross);

        ErrCode SelectEntityOnScreen(
            [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                     "CwCenterCore.dll",
                     "CreateObjectIdArray",
                     "DeleteObjectIdArray")] out ObjectId[] selEntIds);

        ErrCode SelectWo(out ObjectId id);

        ErrCode SelectWoSet([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateObjectIdArray",
                    "DeleteObjectIdArray")] out ObjectId[] ids);

        /// <summary>
        /// Unlike SelectEntityInsidePolygon, polygonPts here is an out array, so the polygon points
        /// come back from the call along with the selected ids.
        /// </summary>
        ErrCode SelectWoInsidePolygon([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                     "CwCenterCore.dll",
                     "CreateObjectIdArray",
                     "DeleteObjectIdArray")] out ObjectId[] selObjIds,
                                     [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                      "CwCenterCore.dll",
                      "CreateWlPoint3dArray",
                      "DeleteWlPoint3dArray")] out Point3d[] polygonPts,
                                     bool cross);

        ErrCode SelectWo(out ObjectId woId,
                        [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt);
        /// <summary>
        /// This overload adds a prompt and a cleanSS flag, neither of which the parameterless
        /// SelectWoSet takes.
        /// </summary>
        ErrCode SelectWoSet([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateObjectIdArray",
                    "DeleteObjectIdArray")] out ObjectId[] entIds,
                           [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt,
                           bool cleanSS);

        ErrCode SelectBlock(out ObjectId id,
                       [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt);
        /// <summary>
        /// Returns two ids, blkId and refId, where the other overload returns a single id.
        /// </summary>
        ErrCode SelectBlock(out ObjectId blkId,
                            out ObjectId refId,
                            [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string prompt);

        GlobalId GetGlobalId(ObjectId id);
        /// <summary>
        /// The output vidIds array comes before the input objIds array, the reverse of the
        /// input-first order in ZoomObjects. Each array uses its own create/delete pair.
        /// </summary>
        void GetGlobalIds([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateGlobalIdArray",
                    "DeleteGlobalIdArray")] out GlobalId[] vidIds,
                          
                          [Ref]
                          [MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateObjectIdArray",
                    "DeleteObjectIdArray")] ObjectId[] objIds);

        ErrCode SelectCurve(out ObjectId curveId);

        ErrCode SelectUserPoint(out Point3d pos,
                               [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string userPrompt);
        ErrCode SelectUserPoint(out Point3d pos,
                               bool isOsnap,
                               [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string userPrompt);
        /// <summary>
        /// prevPos is passed in as a reference point and the picked point comes back through pos.
        /// SelectAngle likewise takes pos in and returns angle.
        /// </summary>
        ErrCode SelectUserPoint([Ref] Point3d prevPos,
                               out Point3d pos, 
                               [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string userPrompt);
        ErrCode SelectAngle([Ref] Point3d pos,
                           out double angle, 
                           [Ref, MarshalAsPrisarixString(NativeStringType.HandleString)] string userPrompt);

        /// <summary>
        /// GetObjectsSs and SetObjectsSs read and write an id array through the same ObjectId
        /// create/delete pair, and the setter takes its array as a Ref-marked input.
        /// </summary>
        ErrCode GetObjectsSs([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateObjectIdArray",
                    "DeleteObjectIdArray")] out ObjectId[] netIds);
        ErrCode SetObjectsSs([MarshalAsPrisarixArray(NativeArrayType.PrisarixNativeArray,
                    "CwCenterCore.dll",
                    "CreateObjectIdArray",
                    "DeleteObjectIdArray")] [Ref] ObjectId[] netIds);

        ErrCode RefreshBlockReference(ObjectId blkId);

        /// <summary>
        /// Both members are void and take no arguments, so the caller gets no indication of whether
        /// input was actually broken or paused.
        /// </summary>
        void BreakUserInput();
        void PauseUserInput();
    }
}
