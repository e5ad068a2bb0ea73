/*
 * Creates one zero-length array per element type on first access and returns that same array from
 * Instance afterwards.
 */
namespace Prisarix.Platform.EmptyCollections
{
    public static class EmptyArray<T>
    {
        private static T[] _instance;

        public static T[] Instance => _instance ?? (_instance = new T[0]);
    }
}
