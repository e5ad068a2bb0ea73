/*
 * Event data for a batch of objects, holding the collection as passed together with the mode they
 * were created in, which is ObjectCreationMode.Default when the caller omits it.
 */
using System;
using System.Collections.Generic;

namespace Prisarix.Acad.Events
{
    public sealed class MultipleObjectsArgs : EventArgs
    {
        public IReadOnlyCollection<IAcadObject> ArgObjects { get; }

        public ObjectCreationMode CreationMode { get; }

        public MultipleObjectsArgs(IReadOnlyCollection<IAcadObject> createdObjects, ObjectCreationMode creationMode = ObjectCreationMode.Default)
        {
            Guard.ThrowIf.Argument.IsNull(createdObjects);

            ArgObjects = createdObjects;

            CreationMode = creationMode;
        }
    }
}
