// Stand-in for Xbim, written from the callers: the kinds of store and of saved file.
namespace Xbim.IO
{
    /// <summary>
    /// Where a new model keeps its instances.
    /// </summary>
    public enum XbimStoreType
    {
        InMemoryModel
    }

    /// <summary>
    /// The format a model is saved in.
    /// </summary>
    public enum StorageType
    {
        /// <summary>
        /// IFC STEP text (ISO 10303-21), the .ifc file.
        /// </summary>
        Ifc
    }
}
