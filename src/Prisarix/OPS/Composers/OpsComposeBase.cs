/*
 * Shared base for OPS composers. A composer supports an object when the IOpsDevice that owns it,
 * found through OwnerWithType, passes the subclass's root check. Objects are deleted only when the
 * subclass's CheckDeleteObj accepts them.
 */
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.Acad;

using Prisarix.CAE.Composer;
using Prisarix.Common.Guard;
using Prisarix.OPS.Interfaces;
using JetBrains.Annotations;



namespace Prisarix.OPS.Composers
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal abstract class OpsComposeBase : ComposeBase
  {        
    protected abstract bool CheckDeleteObj(IAcadObject acadObject);
        
    /// <summary>
    /// Returns true only when the delete was actually carried out.
    /// </summary>
    internal bool DeleteObject(IAcadObject obj)
    {       
      if(CheckDeleteObj(obj))
      {        
        obj.Delete();       
        return true;
      }
      return false;
    }

    public override bool IsSupportingObject(IAcadObject obj)
    {
      return IsSupportingRootObject(GetOperatingObject(obj));
    }
    
    protected static IAcadObject GetOperatingObject(IAcadObject obj)
    {
      return obj.OwnerWithType<IOpsDevice>();
    }
  }
}
