using System.Reflection;

namespace Prisarix.Acad;

/// <summary>
/// UGO type information holder.
/// </summary>
public interface IUgoDataBankComponentUgoAssemblyInstaller
{
    /// <summary>
    /// Registers the symbol types in an assembly against a prototype net.
    /// </summary>
    void InstallUgoAssembly(IAcadNet prototypeNet, Assembly assembly);
}
