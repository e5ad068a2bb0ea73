/*
 * Native contract that holds named blocks, each added with a block ObjectId, a data ObjectId and a
 * position, and keeps named text entries per block. Callers list block names, then read all data
 * texts of one block or get and set one entry by block name and data name. RemoveAllBlocks clears
 * the set, and failures come back as ErrCode.
 */
using Prisarix.NativeWrappersGenerator;
using Prisarix.NativeWrappersGenerator.MarshalAsPrisarixAttribute;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.Interop.Interface;

[NativeAPI]
public interface IWoBlockObject
{
    ErrCode AddBlock([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string name,
        ObjectId blockId,
        ObjectId dataId,
        [Ref] Point3d pos);
    
    ErrCode RemoveAllBlocks();
    
    void SetCenter([Ref] Point3d cen);

    ErrCode GetCenter(out Point3d cen);

    /// <summary>
    /// The string array crosses over through the CreateCstrArray and DeleteCstrArray exports of
    /// CwCenterCore.dll, as named in the attribute.
    /// </summary>
    ErrCode GetBlockNames(
        [MarshalAsPrisarixArray(NativeArrayType.Cstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
        out string[] names);

    ErrCode GetBlockDataTexts(
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref]
        string blockName,
        [MarshalAsPrisarixArray(NativeArrayType.Cstr, "CwCenterCore.dll", "CreateCstrArray", "DeleteCstrArray")]
        out string[] originData);

    ErrCode SetBlockDataText([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string blockName,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string dataName,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string content);
    
    ErrCode GetBlockDataText([MarshalAsPrisarixString(NativeStringType.CStr), Ref] string blockName,
        [MarshalAsPrisarixString(NativeStringType.CStr), Ref] string dataName,        
        [MarshalAsPrisarixString(NativeStringType.CStr)] out string content);    
}
