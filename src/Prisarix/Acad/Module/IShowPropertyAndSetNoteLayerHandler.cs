/*
 * Declares two operations, each receiving an array of GlobalId object identifiers.
 */
using Prisarix.Acad;

namespace Prisarix.Acad.Module
{
    public interface IShowPropertyAndSetNoteLayerHandler
    {
        void ShowProperties(GlobalId[] objIds);
        void SetNoteLayer(GlobalId[] objIds);
    }
}
