using Prisarix.Acad;

namespace Prisarix.Cad.Impl.DataContainers.DataStruct.DsFactory
{
    /// <summary>
    /// Creates data structure objects in the drawing.
    /// </summary>
    public interface IDsFactory
    {
        /// <summary>
        /// A deep copy of the data structure object; returns the copy's id.
        /// </summary>
        ObjectId DeepCloneDs(ObjectId srcId);
    }
}
