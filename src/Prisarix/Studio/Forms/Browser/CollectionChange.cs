/*
 * Delegate taking an index and value; a distinct type from Docking.CollectionChange.
 */
namespace Prisarix.Studio.Forms.Browser
{
    public delegate void CollectionChange(int index, object value);
}
