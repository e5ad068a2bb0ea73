/*
 * Adds, lists and clears named blocks on an object, reads and writes their data texts by block and
 * data name, and gets or sets a centre. Read results come back through out parameters, beside an
 * ErrCode.
 */
using Prisarix.Acad;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadWoIfaces;

public interface IWoCadBlockElement
{
    ErrCode AddBlock(string name, ObjectId blockId, ObjectId dataId, Point3d pos);
    ErrCode RemoveAllBlocks();
    string[] GetBlockNames();
    ErrCode GetBlockDataTexts(string blockName, out string[] originData);
    ErrCode SetBlockDataText(string blockName, string dataName, string content);
    ErrCode GetBlockDataText(string blockName, string dataName, out string content);

    ErrCode GetCenter(out Point3d center);
    void SetCenter(Point3d center);
}
