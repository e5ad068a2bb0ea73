namespace System.Runtime.CompilerServices
{
    /// <summary>Represents the C# rules for `ref struct` interoperability features which were enabled in a particular version.</summary>
    [AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    internal sealed partial class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>Initializes a new instance of the <see cref="T:System.Runtime.CompilerServices.RefSafetyRulesAttribute" /> class.</summary>
        /// <param name="version">The language version.</param>
        public RefSafetyRulesAttribute(int version)
        {
            // Records which ref safety rules version the module was built with.
            this.Version = version;
        }
    }
}
