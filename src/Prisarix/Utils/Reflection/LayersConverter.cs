using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;

namespace Prisarix.Utils.Reflection;

/// <summary>
/// Converter of a layer name property: the property grid offers the layers of the current drawing,
/// and any other name may still be typed in.
/// </summary>
public sealed class LayersConverter : StringConverter
{
    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) => true;

    /// <summary>
    /// The list is a suggestion only, so a layer that the drawing does not have yet can be named.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) => false;

    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
        var values = new List<string>();

        // With no CAD loaded there is no drawing to read layers from, and the list is empty.
        var arxService = CwPlatform.ResolveNotNull<IAcadArxService>();
        if (arxService.IsCadLoaded)
        {
            CwPlatform.ResolveNotNull<ICwCadLayerManager>().GetCurrentDwgLayerList(out var layerList);
            if (layerList != null)
                values.AddRange(layerList);
        }

        // The name already set stays in the list even when the drawing does not have it.
        var current = context?.PropertyDescriptor?.GetValue(context.Instance) as string;
        if (!string.IsNullOrEmpty(current) && !values.Contains(current))
            values.Add(current);

        return new StandardValuesCollection(values.Distinct().OrderBy(name => name).ToList());
    }
}
