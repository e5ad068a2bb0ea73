/*
 * Contract for a kit with an image, an integer database id, a serialization flag and weak-listener
 * subscription to structure changes.
 */
using Prisarix.Kit.ImageContainer;
using Prisarix.Platform.WeakEventManager;

namespace Prisarix.Data.Database_kits
{
    public interface IDbKit
    {
        void OnStructureChanged();

        IImageSource Bitmap { get; }

        bool HasBitmap { get; }

        int DbId { get; set; }

        bool IsDbSerialization { get; set; }

        void UnSubscribeStructureChanged(ICwWeakEventListener subscriber);

        void SubscribeStructureChanged(ICwWeakEventListener subscriber);
    }
}
