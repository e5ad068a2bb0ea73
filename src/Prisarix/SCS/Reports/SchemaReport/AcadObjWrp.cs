/*
 * Wraps a drawing object as a tree item and keeps only its id, caption and image. GetObject
 * reopens the object through a new net on each call and returns null for a null id, a failed open
 * or an object that is no longer alive.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.SCS.Reports.SchemaReport
{
  internal sealed class AcadObjWrp : ItemCompositeSingleImage
  {
    public AcadObjWrp(object obj) : base(null)
    {
      IAcadObject? acadObj = obj as IAcadObject;
      ScsWorkPlace? scsObj = obj as ScsWorkPlace;

      // Workplaces show their mark name, and other objects show their title.
      if (scsObj != null)
        Text = scsObj.MarkName;
      else
        Text = acadObj!.TitleName;

      _realObjId = acadObj!.AcId;
      Image = acadObj.Image;
    }


    public IAcadObject? GetObject()
    {
      if (_realObjId.IsNull) return null;
      var obj = CwPlatform.ResolveNotNull<IAcadNetFactory>().NewNet().OpenObject(_realObjId);
      if (obj == null)
        return null;

      if (!obj.IsObjectAlive)
        return null;

      return obj;
    }

    private GlobalId _realObjId;
  }
}
