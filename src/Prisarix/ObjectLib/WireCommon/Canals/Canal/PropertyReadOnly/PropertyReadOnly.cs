/*
 * Marks a canal property read-only whenever its count provider has automatic canal counting
 * switched on, using IsAutomaticCanalCount as the IReadOnlyPropertyProvider.
 */
using JetBrains.Annotations;
using Prisarix.Kit.Reflection;
using Prisarix.SCS;


namespace Prisarix.ObjectLib.WireCommon.Canals.Canal.PropertyReadOnly
{
    [UsedImplicitly(ImplicitUseKindFlags.Access, ImplicitUseTargetFlags.WithMembers)]
    public class PropertyReadOnly
    {
        [UsedImplicitly(ImplicitUseKindFlags.Access, ImplicitUseTargetFlags.WithMembers)]
        public sealed class IsAutomaticCanalCount : IReadOnlyPropertyProvider
        {
            private readonly IAutoCanalCountProvider _countProvider;

            public IsAutomaticCanalCount(IAutoCanalCountProvider countProvider)
            {
                _countProvider = countProvider;
            }

            /// <summary>
            /// Read on every access, so it follows later changes to AutoCanalCount; the constructor
            /// does not check for a null provider.
            /// </summary>
            public bool ReadOnly => _countProvider.AutoCanalCount;
        }
    }
}
