using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Prisarix.CAE.Db.Properties;

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[DebuggerNonUserCode]
internal class Resource
{
	private static ResourceManager? _resourceMan;

	private static CultureInfo? _resourceCulture;

	internal Resource()
	{
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static ResourceManager ResourceManager =>
		_resourceMan ??= new ResourceManager("Prisarix.CAE.Db.Properties.Resource", typeof(Resource).Assembly);

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static CultureInfo? Culture
	{
		get => _resourceCulture;
		set => _resourceCulture = value;
	}

	internal static Bitmap? UtilitySet => (Bitmap?)ResourceManager.GetObject("UtilitySet", _resourceCulture);
	internal static Bitmap? UtilityUnit => (Bitmap?)ResourceManager.GetObject("UtilityUnit", _resourceCulture);
	internal static Bitmap? Material => (Bitmap?)ResourceManager.GetObject("Material", _resourceCulture);
	internal static Bitmap? NewMaterial => (Bitmap?)ResourceManager.GetObject("NewMaterial", _resourceCulture);
}
