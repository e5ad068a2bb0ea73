/*
 * Event arguments that carry one object and a settable Handled flag.
 */
namespace Prisarix.Acad
{
    public sealed class ObjectArg : System.EventArgs
    {
        public ObjectArg(object createdObject) => ArgObject = createdObject;

        public object ArgObject { get; }

        public bool Handled { get; set; }
    }
}
