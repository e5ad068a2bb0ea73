/*
 * Writes a list of DoorTemplate objects and reads one back; neither call takes a path argument.
 */
using System.Collections.Generic;

namespace Prisarix.CAE.RoomsAndFloors.DoorTemplateSerialization;

public interface IDoorTemplateSerializator
{
	void Serialize(List<RoomsAndFloors.DoorTemplate> templates);
	List<RoomsAndFloors.DoorTemplate> Deserialize();
}
