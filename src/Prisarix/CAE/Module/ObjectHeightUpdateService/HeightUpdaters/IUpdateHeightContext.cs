/*
 * State for one height update: the target object, a selection set keyed by GlobalId, an offset,
 * and a settable trace move mode.
 */
using Prisarix.Acad;
using System.Collections.Generic;
namespace Prisarix.CAE.Module.ObjectHeightUpdateService.HeightUpdaters;

internal interface IUpdateHeightContext
{
	IAcadObject TargetObject { get; }
	
	IReadOnlyDictionary<GlobalId, IAcadObject> SelectionSet { get; }
	
	double Offset { get; }
	
	TraceMoveMode CurrentTraceMoveMode { get; set; }
}
