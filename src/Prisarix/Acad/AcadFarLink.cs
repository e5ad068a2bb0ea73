/*
 * A plain holder of an up flag, an object reference and a name, displayed by its name.
 */
namespace Prisarix.Acad
{
    [System.Obsolete]
    public class AcadFarLink
    {
        public bool isUp;
        public AcadObjectRef objRef;
        public string name = "-";

        public override string ToString() => name;
    }
}
