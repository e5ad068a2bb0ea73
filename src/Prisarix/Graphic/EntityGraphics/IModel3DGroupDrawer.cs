/*
 * Takes shell entities one at a time through Append, and Build returns a Model3DGroup.
 */
using System.Windows.Media.Media3D;
using Prisarix.Graphic.Interfaces;

namespace Prisarix.Graphic.EntityGraphics;

public interface IModel3DGroupDrawer
{
    void Append(IShellEntity shellEntity);
    Model3DGroup Build();
}
