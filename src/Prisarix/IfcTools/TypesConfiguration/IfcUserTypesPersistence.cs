/*
 * Moves the user type mapping between the in-memory mapper and the serializer's file.
 * ReloadMapping replaces the mapper's contents with the file's entries, and Save writes the
 * mapper's current descriptions back.
 */
using Prisarix.CAE.Project.Ifc.Interfaces;
using Prisarix.Utils;

namespace Prisarix.IfcTools.TypesConfiguration;

[Component]
internal sealed class IfcUserTypesPersistence : IIfcUserTypesPersistence
{
	private readonly IIfcUserDescriptionsMapper _mapper;
	private readonly IIfcUserMapSerializer _serializer;

	public IfcUserTypesPersistence(IIfcUserDescriptionsMapper mapper, IIfcUserMapSerializer serializer)
	{
		Guard.ThrowIf.Argument.IsNull(mapper);
		Guard.ThrowIf.Argument.IsNull(serializer);

		_mapper = mapper;
		_serializer = serializer;
	}

	public void ReloadMapping()
	{
		// Clearing first means an empty result from the serializer leaves the mapper empty instead
		// of keeping old entries.
		_mapper.Clear();
		foreach (var (cwType, ifcDescription) in _serializer.DeserializeFromFile())
		{
			if (cwType == null || ifcDescription == null)
			{
				continue;
			}

			_mapper.AddMapping(cwType, ifcDescription);
		}
	}

	public void Save()
	{
		_serializer.SerializeToFile(_mapper.GetMappingDescriptions());
	}
}
