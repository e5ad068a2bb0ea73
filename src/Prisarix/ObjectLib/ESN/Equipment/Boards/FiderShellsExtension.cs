/*
 * Collects every ICaeFider nested at any depth under a fider shell. It walks ContentList
 * depth-first and adds each fider before the fiders found beneath it. The shell itself is never
 * added.
 */
using Prisarix.Acad;
using Prisarix.Electrica;
using Prisarix.ObjectLib.WireCommon.CaeFider.Model;
using System.Collections.Generic;

namespace Prisarix.ObjectLib.ESN.Equipment.Boards
{
    public static class FiderShellsExtension
    {
        #region Methods (public)

        public static List<ICaeFider> GetAllFidersRecursive(this IFidersShell shell)
        {
            return GetAllFidersRecursiveInner(shell);
        }
        #endregion Methods (public)

        private static List<ICaeFider> GetAllFidersRecursiveInner(IAcadObject acadObject)
        {

            List<ICaeFider> result = new List<ICaeFider>();
            
            foreach (var i in acadObject.ContentList)
            {
                if (i is ICaeFider)
                    result.Add(i as ICaeFider);
                // Recursion goes into every child, fiders included, so fiders nested inside fiders
                // are also returned. Depth is bounded only by the call stack.
                result.AddRange(GetAllFidersRecursiveInner(i));
            }

            return result;
        }
    }


}
