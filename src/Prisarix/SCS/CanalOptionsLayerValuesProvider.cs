/*
 * Supplies layer values for canal options from the project settings. The paper id always comes
 * from the current paper, not from the options object.
 */
using Prisarix.Acad.Design;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Core.Canals.CanalService;
using Prisarix.Reflection;
using Prisarix.Utils;

namespace Prisarix.SCS;

///<summary>
/// Провайдер настроечных значений слоя канала из настроек проекта
///</summary>
public sealed class CanalOptionsLayerValuesProvider : LayerValuesProviderBase<CanalOptions>
{
    /// <summary>
    /// Returning false lets the user type a value that is not in the standard list.
    /// </summary>
    public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) => false;

    protected override int GetPaperId(CanalOptions acadObject) =>
       CwPlatform.ResolveNotNull<IAcadDBSetter>().GetCurrentPaperId();
}
