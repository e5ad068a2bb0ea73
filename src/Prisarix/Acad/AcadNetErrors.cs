/*
 * Records that pair a message with the object it concerns; Plan gives that object's paper name.
 * The two sealed subclasses add nothing beyond their type.
 */
namespace Prisarix.Acad
{
    public abstract class AcadNetError
    {
        public string Msg { get; private set; }

        public IAcadObject Obj { get; }

        protected AcadNetError(string msg, IAcadObject obj)
        {
            Msg = msg;
            Obj = obj;
        }

        /// <summary>
        /// This is computed on every read, so it follows the object's current paper name.
        /// </summary>
        public string Plan => Obj.GetPaperName();
    }

    public sealed class NullChildError : AcadNetError
    {
        public NullChildError(string msg, IAcadObject obj) : base(msg, obj)
        {
        }
    }

    public sealed class UgoDataError : AcadNetError
    {
        public UgoDataError(string msg, IAcadObject obj) : base(msg, obj)
        {
        }
    }
}
