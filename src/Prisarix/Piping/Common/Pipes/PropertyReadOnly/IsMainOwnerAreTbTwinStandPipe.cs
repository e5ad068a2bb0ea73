/*
 * Makes a property read-only exactly when the object's main owner is a TbTwinStandPipe, checked
 * anew on every read.
 */
using Prisarix.Acad;
using Prisarix.Kit.Reflection;

namespace Prisarix.Piping.Common.Pipes.PropertyReadOnly
{
    public partial class PropertyReadOnly
    {
        public sealed class IsMainOwnerAreTbTwinStandPipe : IReadOnlyPropertyProvider
        {
            private readonly IAcadObject _object;

            public IsMainOwnerAreTbTwinStandPipe(IAcadObject acadObject)
            {
                // The argument is stored as given and dereferenced on each ReadOnly read.
                _object = acadObject;
            }

            public bool ReadOnly => _object.MainOwner is TbTwinStandPipe;
        }
    }
}
