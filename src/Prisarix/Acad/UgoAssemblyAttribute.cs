using System;

namespace Prisarix.Acad;

/// <summary>
/// Put on a module assembly to name an assembly of symbols (UGO) that is loaded and installed
/// together with the module; Path is relative to the Mod folder of the install path.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
public sealed class UgoAssemblyAttribute : Attribute
{
    public UgoAssemblyAttribute(string path)
    {
        Path = path;
    }

    /// <summary>
    /// Path of the symbol assembly, relative to the Mod folder.
    /// </summary>
    public string Path { get; }
}
