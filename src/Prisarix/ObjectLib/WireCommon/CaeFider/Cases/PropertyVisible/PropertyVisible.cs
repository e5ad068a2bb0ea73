/*
 * Provides a visibility filter for properties that apply only to explosion-proof execution. The
 * nested IsExplosionSafe wraps a BrineRiaExplosionSafeProvider and reports Visible only when that
 * provider is flagged EXPL_SAFE_YES.
 */
using Prisarix.Kit.Reflection;
using Prisarix.ObjectLib.WireCommon.Db.DbEnvironment;

namespace Prisarix.ObjectLib.WireCommon.CaeFider.Cases.PropertyVisible
{
    public class PropertyVisible
    {
        public PropertyVisible()
        {
        }

        /// <summary>
        /// Видимость свойств взрывозащищённого исполнения
        /// </summary>
        public sealed class IsExplosionSafe : IFilterPropertyProvider
        {
            private readonly BrineRiaExplosionSafeProvider _safe;

            public IsExplosionSafe(BrineRiaExplosionSafeProvider safe)
            {
                Guard.ThrowIf.Argument.IsNull(safe, nameof(safe));
                _safe = safe;
            }

            /// <summary>
            /// Any other flag value hides the properties, and the flag is re-read on every access.
            /// </summary>
            public bool Visible => _safe.IsExplosionSafe == EnvExplSafeBoolEnum.EXPL_SAFE_YES;
                 
        }
    }
}
