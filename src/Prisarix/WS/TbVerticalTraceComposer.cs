/*
 * Handles root objects that are vertical traces or trace objects. Deleting a device walks up the
 * parent chain to the nearest IDynamicStructure, deletes the object, then rebuilds and saves that
 * structure. It returns false, leaving the object in place, when no such ancestor exists.
 */
using Prisarix.Acad;
using Prisarix.Acad.Ifaces;
using Prisarix.CAE;
using Prisarix.CAE.Composer;
using Prisarix.Piping.Common.Base;

namespace Prisarix.WS
{
    /// <summary>
    /// Создатель UGO веб-елементов
    /// </summary>
    [Composer]
    public class TbVerticalTraceComposer : ComposeBase
    {
		public override bool DeleteDevice(IAcadObject obj)
		{
			var container = obj.ParentObject;

			if (container == null)
			{
				return false;
			}

			IDynamicStructure dynamicStructure = null;

			while ((dynamicStructure = container as IDynamicStructure) == null)
			{
				container = container.ParentObject;

				if (container == null)
				{
					return false;
				}
			}

			obj.Delete();

			dynamicStructure.UpdateStructure();
			dynamicStructure.Save();

			return true;
		}

        protected override bool IsSupportingRootObject(IAcadObject obj)
		{
            return obj is TbVerticalTrace || obj is TbVerticalTraceObject;
        }
    }

}
