/*
 * Gives a new opening kit its default layer. The lookup is keyed by the kit's runtime type name.
 */
using Prisarix.Acad.Objects;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.Utils;

namespace Prisarix.CAE.Objects.Opening;

[Component]
public sealed class OpeningKitDefaultLayerDataSetter : IDefaultDataSetterT<AcadOpeningKit>, IDefaultDataSetter
{
	private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

	public OpeningKitDefaultLayerDataSetter(IObjectDefaultLayerSetter defaultLayerSetter)
	{
		Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
		_defaultLayerSetter = defaultLayerSetter;
	}

	public void SetupObject(AcadOpeningKit objToSetup)
	{
		// GetType().Name uses the runtime class, so a subclass of the kit is looked up under its
		// own name.
		_defaultLayerSetter.SetDefaultLayer(objToSetup, objToSetup.GetType().Name);
	}
}
