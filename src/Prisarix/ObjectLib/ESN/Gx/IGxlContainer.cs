/*
 * Container of GxlGroup items: AddGxlGroup returns a group, DeleteGxlGroup takes one, and GxlList
 * lists them.
 */
using System.Collections.Generic;
using Prisarix.Electrica;

namespace Prisarix.ObjectLib.ESN.Gx
{
    public interface IGxlContainer
    {
        GxlGroup AddGxlGroup();

        void DeleteGxlGroup(GxlGroup gxlGroup);

        List<GxlGroup> GxlList { get; }
    }
}
