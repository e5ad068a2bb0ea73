/*
 * Finds the product prefix for a language. It reads the CadPlatformProcessNameAttribute on the
 * CadPlatform member that matches the current platform, creates that attribute's prefix getter
 * type by reflection, and asks the getter.
 */
using System.Linq;
using System.Reflection;
using Prisarix.Platform.Application;
using Prisarix.Platform.Platform.ProductNameGetters;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
public sealed class ProductInfoService : IProductInfoService
{
	public string GetProductPrefix(ProductLanguage language)
	{
		var type = typeof(CadPlatform);
		// The current platform value's name must match a CadPlatform member; First throws
		// InvalidOperationException otherwise.
		var memberInfo = type.GetMember(CwPlatform.CadPlatform.ToString()).First();
		var attribute = memberInfo.GetCustomAttribute<CadPlatformProcessNameAttribute>(false);

		// The getter type needs a public parameterless constructor, and a new instance is created
		// on every call.
		var productPrefixGetter = (IProductPrefixGetter)System.Activator.CreateInstance(attribute!.ProductPrefixGetter)!;
		string productPrefix = productPrefixGetter.GetProductPrefix(language);

		// A null prefix from the getter makes the guard throw instead of being returned.
		Guard.ThrowIf.Variable.IsNull(productPrefix, nameof(productPrefix));

		return productPrefix;
	}
}
