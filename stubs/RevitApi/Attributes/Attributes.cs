// A stand-in for the Revit API, written from the callers in the Revit parts.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic = 0, Manual = 1, ReadOnly = 2 }

    public enum RegenerationOption { Automatic = 0, Manual = 1 }

    /// <summary>How the host opens transactions around an external command.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }
}
