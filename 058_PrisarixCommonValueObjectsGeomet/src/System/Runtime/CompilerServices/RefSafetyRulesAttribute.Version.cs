namespace System.Runtime.CompilerServices
{
    internal sealed partial class RefSafetyRulesAttribute
    {
        /// <summary>The language version whose ref safety rules the module was built with.</summary>
        public readonly int Version;
    }
}
