/*
 * Parameterless void delegate; not interchangeable with the Docking namespace's CollectionClear.
 */
namespace Prisarix.Studio.Forms.Browser
{
    public delegate void CollectionClear();
}
