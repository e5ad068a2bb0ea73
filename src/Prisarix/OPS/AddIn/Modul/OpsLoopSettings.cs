using System;

namespace Prisarix.OPS.AddIn.Modul
{
	/// <summary>
	/// Loop (train) settings stored with the OPS project; the project's XML serializer must know the
	/// type so that settings kept under their base type load back.
	/// </summary>
	[Serializable]
	public sealed class OpsLoopSettings
	{
	}
}
