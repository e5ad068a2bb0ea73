/*
 * Delegate taking an index and value; a distinct type from Browser.CollectionChange.
 */
namespace Prisarix.Studio.Forms.Docking
{
    public delegate void CollectionChange(int index, object value);
}
