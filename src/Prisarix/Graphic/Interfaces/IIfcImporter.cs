/*
 * Reads an IFC model through Xbim: lists its entities and spaces, then converts each to shell
 * entities or a space view.
 */
using System.Collections.Generic;
using Xbim.Common;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.Graphic.Interfaces
{
    public interface IIfcImporter
    {
        IEnumerable<IPersistEntity> Entities();

        IEnumerable<IIfcSpace> Spaces();

        IEnumerable<EntityGraphics.IShellEntity> ToShellEntities(IPersistEntity entity);

        IIfcSpaceView ToSpaceView(IIfcSpace space);
    }
}
