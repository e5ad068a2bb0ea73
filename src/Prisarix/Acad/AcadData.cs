/*
 * Data object that binds to a drawing id simply by storing it, and prints as its runtime type
 * name.
 */
using System;
using Prisarix.Acad.Cad.CadObjects;

namespace Prisarix.Acad;

[Serializable]
public class AcadData : AcadMasterSlaveObject, IAcadData
{
	public new const int Version = 3;

	public AcadData(IAcadNet net) : base(net)
	{
	}
	
	public override void Attach(GlobalId id)
	{
		AcId = id;
	}

	public override string ToString()
	{
		return GetType().Name;
	}

}
