/*
 * Attribute carrying one settable Type, ChildrenType, and nothing else.
 */
namespace Prisarix.Studio.NoteCore
{
	public class NoteChildrenAttribute : System.Attribute
	{
        public System.Type ChildrenType { get; set; }

        public NoteChildrenAttribute()
        {
        }
    }
}
