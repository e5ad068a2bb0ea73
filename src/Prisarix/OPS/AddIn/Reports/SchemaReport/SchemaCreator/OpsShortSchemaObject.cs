/*
 * Builds a schema object with no bus device that only chooses an arrow block from two flags.
 */
using Prisarix.Utils.Point3d;
using Prisarix.Acad;
using Prisarix.SCS;

namespace Prisarix.OPS.AddIn.Reports.SchemaReport.SchemaCreator
{
    internal sealed class OpsShortSchemaObject : SchemaObject
    {
       public OpsShortSchemaObject(bool isLr, bool isFirst, Point3d coord, AcadSystemLayer layer): base((IBusDevice)null, coord, layer)
       {
           // When isLr is true, the first object gets ARROW_RIGHT and later ones ARROW_RIGHT_RC.
           // Otherwise the first gets ARROW_LEFT_RC and later ones ARROW_LEFT, so the RC variant
           // sits at opposite ends.
           if (isLr)
           {
               if (isFirst)
               {
                   BlockName = OpsSchemaRow.ARROW_RIGHT;
               }
               else
               {
                   BlockName = OpsSchemaRow.ARROW_RIGHT_RC;
               }
           }
           else
           {
               if (isFirst)
               {
                   BlockName = OpsSchemaRow.ARROW_LEFT_RC;
               }
               else
               {
                   BlockName = OpsSchemaRow.ARROW_LEFT;
               }
           }
       }
    }
}
