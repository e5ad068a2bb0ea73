/*
 * Parameterless void delegate; not interchangeable with the Browser namespace's CollectionClear.
 */
namespace Prisarix.Studio.Forms.Docking
{
    public delegate void CollectionClear();
}
