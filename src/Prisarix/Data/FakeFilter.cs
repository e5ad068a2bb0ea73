namespace Prisarix.Data
{
    /// <summary>
    /// Accepts every object whatever the current object is, so nothing is filtered out.
    /// </summary>
    public class FakeFilter<TObj>:IDbObjectFilter<TObj>
    {
        public bool Filter(TObj obj, object currentObject)
        {
            return true;
        }
    }
}
