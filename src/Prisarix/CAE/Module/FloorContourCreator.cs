/*
 * Listens for newly created objects and places a floor-marker object for each
 * local-coordinate-system contour among them. The marker sits at the contour's first curve point.
 * Initialize must run before any markers are created, because it subscribes to the creation
 * notifier. Each marker is linked back to its contour and saved.
 */
using System.Linq;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Events;
using Prisarix.Acad.BuildingModel;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

[Component]
public sealed class FloorContourCreator : CwComponent
{
	private readonly IObjectCreatorNotifier _objectCreatorNotifier;
	private readonly IUgoTypes              _ugoTypes;
	private readonly IUgoBaseComponent      _ugoBaseComponent;
	private readonly IWoObjectFactory       _woObjectFactory;

	public FloorContourCreator(IObjectCreatorNotifier objectCreatorNotifier, IUgoTypes ugoTypes, IUgoBaseComponent ugoBaseComponent, IWoObjectFactory woObjectFactory)
	{
		_objectCreatorNotifier = objectCreatorNotifier;
		_ugoTypes              = ugoTypes;
		_ugoBaseComponent      = ugoBaseComponent;
		_woObjectFactory       = woObjectFactory;
	}

	public override void Initialize()
	{
		_objectCreatorNotifier.ObjectsCreated += OnCreateDevice;
	}

	private void OnCreateDevice(object sender, [NotNull] MultipleObjectsArgs createArg)
	{
		createArg.ArgObjects.OfType<ILocalCoordinateSystemContour>().ForEach(CreateFloorMarker);
	}

	private void CreateFloorMarker([NotNull] ILocalCoordinateSystemContour contour)
	{
		int   ugoTypeId = _ugoTypes.GetTypeId(typeof(TbFloorMarker));
		// The marker's graphic data is found by matching its type id in the UGO list. When no
		// entry matches, FirstOrDefault yields nothing and no marker is created.
		WoUgoData ugoData = _ugoBaseComponent.UgoList.FirstOrDefault(ugo => ugo.UgoElemTypeId == ugoTypeId);
		if (!ugoData.IsNull())
		{
			// First() throws if the contour has no curve points. A factory result that is not a
			// TbFloorMarker is ignored.
			TbFloorMarker floorMarker = _woObjectFactory.CreateObject(contour.Net, ugoData, typeof(TbFloorMarker), contour.CurvePnts.First()) as TbFloorMarker;
			if (floorMarker != null)
			{
				floorMarker.LocalCoordinateSystemContour = contour;
				floorMarker.SaveMe();
			}
		}
	}
}
