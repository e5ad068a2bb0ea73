/*
 * Property filter whose Visible value mirrors the injected provider's IsOwnMultiLetterCode flag.
 * The flag is read anew on every access, so a change in the provider shows at once.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon._Common
{
    public class PropertyVisible
    {
        public sealed class IsOwnMultiLetterCode : IFilterPropertyProvider 
        {
            private readonly IMultiLetterCodeProvider _letterCode;
            public IsOwnMultiLetterCode(IMultiLetterCodeProvider letterCode)
            {
                // Rejects a null provider, since Visible reads it without checking.
                Guard.ThrowIf.Argument.IsNull(letterCode, nameof(letterCode));

                _letterCode = letterCode;
            }

            public bool Visible => _letterCode.IsOwnMultiLetterCode;
        }
    }
}
