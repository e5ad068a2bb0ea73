/*
 * Makes a property read-only while a cable record has auto-numbering turned on. The nested
 * provider keeps the record it is given and reads the flag on each query.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.SCS.Ports
{
    public sealed class PropertyReadOnly
    {
        [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
        public sealed class IsAutoNumberingIsReadOnly : IReadOnlyPropertyProvider
        {
            private readonly ScsCabelRecord _scsCabelRecord;

            public IsAutoNumberingIsReadOnly(ScsCabelRecord scsCabelRecord)
            {
                Guard.ThrowIf.Argument.IsNull(scsCabelRecord, nameof(scsCabelRecord));

                _scsCabelRecord = scsCabelRecord;
            }

            /// <summary>
            /// The flag is read on every call, so switching auto-numbering changes the result
            /// without creating a new provider.
            /// </summary>
            public bool ReadOnly => _scsCabelRecord.IsAutoNumbering;
        }
    }
}
