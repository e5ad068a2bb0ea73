/*
 * Declares how block graphics are read out as read-only lists of IShellEntity, either with no
 * argument or for a named drawing.
 */
using System.Collections.Generic;
using Prisarix.Graphic.EntityGraphics;

namespace Prisarix.Graphic.Db
{
    public interface ICadGraphicExtractorFromBlock
    {
        IReadOnlyList<IShellEntity> GetBlockGraphics();
        IReadOnlyList<IShellEntity> GetBlockGraphics(string dwgName);
    }
}
