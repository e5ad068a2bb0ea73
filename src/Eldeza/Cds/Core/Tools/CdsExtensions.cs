/*
 * Extension checks that treat a product's model id, or an instance's level, as present only when
 * it exists and its serialized text holds a non-whitespace character.
 */
using Eldeza.Api.Model.Cds;

namespace Eldeza.Cds.Core.Tools;

public static class CdsExtensions
{
    public static bool HasLevel(this ICdsProductInstance @this)
    {
        return !string.IsNullOrWhiteSpace(@this.Level?.SerializedValue);
    }

    public static bool HasModelId(this ICdsProduct @this)
    {
        return !string.IsNullOrWhiteSpace(@this.ModelId?.SerializedValue);
    }
}
