/*
 * Group device variant that always uses its own marking.
 */
namespace Prisarix.CAE
{
    public sealed class ElGroupCaseDevice : ElGroupDevice
    {
        public ElGroupCaseDevice(ElGroupNet grNet) : base(grNet)
        {
        }

        public override bool UseOwnMarking => true;
    }
}
