/*
 * Builds schema nets, from an IAcadNet or from one ElFider's group.
 */
using Prisarix.Acad;

namespace Prisarix.ObjectLib.ESN
{
    public interface ISchemaNetBuilder
    {
        void BuildSchemaNet(IAcadNet net);
        void BuildSchemaGroupNet(Electrica.ElFider elFider);
    }
}
