/*
 * Declares the native API of a drawing object: its wise object and drive object, data type,
 * visibility, layer, database and position, connection points, z order and batched updates.
 * Connection point positions are set one by one and then rebuilt through CreateConnectionPoints,
 * as the comment on that call requires. Updates are bracketed by BeginUpdate with an
 * AcadNodeUpdateMode and EndUpdate, which returns a bool.
 */
using Prisarix.Utils.Point3d;
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Acad.Interop.SmartPtr;
using Prisarix.Acad.Interop.Dto;

namespace Prisarix.Acad.Interop.Interface
{
    [NativeAPI]
    public interface IWoDrive
    {
        IWoWiseObject GetWo();
        ErrCode SetDataType([MarshalAsPrisarixString] [Ref] string name);
        ErrCode ChangeDataType([MarshalAsPrisarixString] [Ref] string dataTypeName);
        IDoDrive GetDoDrive();
        void SetVisible(bool mode);
        bool IsVisible();
        void SetLinetypeScale(double scaleFactor);
        ObjectId GetIdByHandle(HandleId handle);
        /// <summary>
        /// AddNewAttributeConnectionPoint returns an int, and SetAttributeCpPosition moves the
        /// point chosen by cpInd.
        /// </summary>
        int AddNewAttributeConnectionPoint([Ref] Point3d pos);
        ErrCode SetAttributeCpPosition(int cpInd, [Ref] Point3d pos);
        // Calling the function below is an requirement after updating the position of the connection points
        ErrCode CreateConnectionPoints();
        int GetWoMasterLevel();
        void UpdateConnPointPosition();
        void RescaleObject(double acadUnit, double paperScale);
        /// <summary>
        /// Sub-object connection points come back as WoCpInfo entries in a native C array for the
        /// int type argument. This method reports no ErrCode.
        /// </summary>
        void GetSubObjectCpInfo([MarshalAsPrisarixArray(NativeArrayType.C, "CwCenterCore.dll", "CreateWoCpInfoArray", "DeleteWoCpInfoArray")] out WoCpInfo[] cpArr, int type);
        void SetWoLayer([MarshalAsPrisarixString] [Ref] string name);
        void GetWoLayer([MarshalAsPrisarixString] out string name);
        CadDatabasePtr GetDatabase();
        ErrCode GetWoPosition(out Point3d pos);
        ErrCode CopyGeomInfo(IWoDrive pSrcWo);
        ErrCode AcsonTransform();
        void BeginUpdate(AcadNodeUpdateMode updateMode);
        bool EndUpdate();
        void SendMoveEvent();
        void SendToBottomZOrder();
        void SendToTopZOrder();
    }
}
