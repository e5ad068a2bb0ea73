/*
 * Builds the room-import Model from a SerializableModel supplied by the injected provider, but
 * only after a licence check passes. GetModel overrides the BuildingImporter hook. It turns each
 * serialized level into a Level with graphic and spatial elements. It also turns the material and
 * graphic tables into dictionaries keyed by id, linking each graphic to its material through
 * MaterialId. A failed check or a null model from the provider makes GetModel return null.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.RoomsAndFloors.RevitRoomImport.Interfaces;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon;
using Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data;
using Prisarix.Common.ValueObjects;
using Prisarix.Geometry.Objects;
using Prisarix.Geometry.Objects.Mesh;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Platform.Project;
using Prisarix.RbimSerializer.Serializable;
using Prisarix.Studio.Utils;
using Prisarix.Utils;

namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport
{
	using Graphic = Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data.Graphic;
	using Model = Prisarix.CAE.RoomsAndFloors.RoomImportCommon.Data.Model;

	[Component(Singletone = false)]
	public sealed class RevitBuildingImporter : BuildingImporter, IRevitBuildingImporter
	{
		private readonly IModelProvider _modelProvider;
		private readonly IMessageBox _messageBox;

		public RevitBuildingImporter(IModelProvider modelProvider, IMessageBox messageBox)
		{
			Guard.ThrowIf.Argument.IsNull(modelProvider, nameof(modelProvider));
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));

			_modelProvider = modelProvider;
			_messageBox = messageBox;
		}

		protected override Model GetModel()
		{
			if (!CheckLicense())
			{
				return null;
			}

			var model = _modelProvider.Provide();
			if (model == null)
			{
				return null;
			}

			IReadOnlyList<Level> levels = BuildLevels(model);
			Building building = new Building(model.Building.Number, model.Building.Name, levels);
			Dictionary<int, Graphic> graphics = BuildGraphics(model);

			return new Model(building, graphics);
		}

		private Dictionary<int, Graphic> BuildGraphics(SerializableModel model)
		{
			Dictionary<int, Material> materials = BuildMaterials(model);

			Dictionary<int, Graphic> graphics = new Dictionary<int, Graphic>();
			foreach (SerializableGraphic graphicOfModel in model.Graphics)
			{
				// A graphic whose MaterialId has no entry gets a default Material instead of
				// failing.
				if (!materials.TryGetValue(graphicOfModel.MaterialId, out Material material))
				{
					material = new Material();
				}

				// Each serialized triangle contributes its first three vertices, converted with
				// ToVector, to one MeshTriangle.
				Graphic graphic = new Graphic(material, graphicOfModel.Mesh.Select(x => new MeshTriangle(x.Vertices[0].ToVector(), x.Vertices[1].ToVector(),
					x.Vertices[2].ToVector())).ToList());
				// Dictionary.Add throws on a repeated Id, so graphic ids must be unique. The same
				// rule applies to MaterialId in BuildMaterials.
				graphics.Add(graphicOfModel.Id, graphic);
			}

			return graphics;
		}

		private Dictionary<int, Material> BuildMaterials(SerializableModel model)
		{
			Dictionary<int, Material> materials = new Dictionary<int, Material>();
			foreach (var m in model.Materials)
			{
				var c = m.ColorData;
				materials.Add(m.MaterialId,
					new Material(c.R, c.G, c.B, ConvertAlphaFromPercentToDoubleFormat(c.A)));
			}

			return materials;
		}

		/// <summary>
		/// Inverts a percentage into a 0..1 fraction: 0 gives 1.0, 25 gives 0.75, and 100 gives
		/// 0.0. Inputs outside 0..100 produce values outside that range.
		/// </summary>
		private static double ConvertAlphaFromPercentToDoubleFormat(int percentAlpha)
		{
			return 1 - percentAlpha / 100.0;
		}

		private IReadOnlyList<Level> BuildLevels(SerializableModel model)
		{
			List<Level> levels = new List<Level>();
			foreach (SerializableLevel level in model.Building.Levels)
			{
				List<GraphicElement> graphicElements = GetLevelGraphicElements(level);
				List<SpatialElement> spatialElements = GetLevelSpatialElements(level);

				// Levels with neither graphic nor spatial elements are dropped, so the building
				// can have fewer levels than the file.
				if (graphicElements.Any() || spatialElements.Any())
				{
					levels.Add(new Level(level.Id, level.Name, graphicElements, spatialElements, level.ElevationInMm));
				}
			}

			return levels;
		}

		private List<SpatialElement> GetLevelSpatialElements(SerializableLevel level)
		{
			return level.SpatialElements.Select(e => new SpatialElement(e.Id, e.Number, e.Name, e.Contour, e.HeightInMm)).ToList();
		}

		private List<GraphicElement> GetLevelGraphicElements(SerializableLevel level)
		{
			// The rotation basis vectors go through ConvertFromMToMm, while the installation point
			// is passed on unchanged.
			return level.Elements.Select(element => new GraphicElement(element.Id, element.Type, element.GraphicIds, element.InstallationPoint,
				new RotationData(
					VectorToPointConvertor.ConvertFromMToMm(element.RotationData.BasisX),
					VectorToPointConvertor.ConvertFromMToMm(element.RotationData.BasisY),
					VectorToPointConvertor.ConvertFromMToMm(element.RotationData.BasisZ)))).ToList();
		}

		private bool CheckLicense()
		{
			// When IsFv is false, an informational registration message is shown and the import
			// stops.
			if (!ProjectInfoService.IsFv)
			{
				_messageBox.Show(LicenseMessageStrs.NeedRegistrationMessage, LicenseMessageStrs.NeedRegistrationTitle, MessageBoxButton.OK, MessageBoxImage.Information);
				return false;
			}

			return true;
		}
	}
}
