/*
 * Turns an element model into a serialized element with one graphic for each view part that has a
 * registered shape factory, and hands it to the model builder. The owning object's type attributes
 * choose the route. EBimConnectorAttribute sends each view part through the connector factory, and
 * EBimCombinedElementPartAttribute builds a combined-element main part or sub part. Any other
 * object becomes a plain element. Shape factories are registered under their
 * EBimShapeFactoryAttribute type and invoked by reflection with a view part and a color. Family
 * names combine the type name from _ugoTypes, an object name and a checksum code of the graphics.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.ViewParts;
using Prisarix.Data;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimTools.CombinedElements;
using Prisarix.EBimTools.Extensions;
using Prisarix.EBimTools.ShapeFactories.CachedFactories;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Common.Guard;
using EBimElement = Prisarix.EBimSerializer.Serialize.Element;

namespace Prisarix.EBimTools
{
	[EBimElementFactory(typeof(ElementModelBase))]
	public sealed class EBimElementFactory : IEBimElementFactory<ElementModelBase>
	{
		private readonly IEBimConnectorFactory _connectorFactory;
		private readonly IUgoTypes _ugoTypes;
		private readonly IEBimPropertyGenerator _propertiesGenerator;
		private readonly IModelObjectColorProvider _colorProvider;

		/// <summary>
		/// Keyed by the view part type named in each factory's attribute. Unattributed factories
		/// are ignored, and a repeated type makes the constructor throw.
		/// </summary>
		private readonly Dictionary<Type, IEBimShapeCachedFactory> _factories = new();

		public EBimElementFactory(IEBimPropertyGenerator propertiesGenerator,
			IEBimConnectorFactory connectorFactory,
			IReadOnlyList<IEBimShapeCachedFactory> shapeFactories,
			IUgoTypes ugoTypes,
			IModelObjectColorProvider colorProvider)
		{
			ThrowIf.Argument.IsNull(ugoTypes);
			ThrowIf.Argument.IsNull(propertiesGenerator);
			ThrowIf.Argument.IsNull(connectorFactory);
			ThrowIf.Argument.IsNull(shapeFactories);
			ThrowIf.Argument.IsNull(colorProvider);

			foreach (var factory in shapeFactories)
			{
				var attr = factory.GetType().GetCustomAttribute<EBimShapeFactoryAttribute>();
				if (attr != null)
				{
					_factories.Add(attr.Type, factory);
				}
			}

			_propertiesGenerator = propertiesGenerator;
			_connectorFactory = connectorFactory;
			_ugoTypes = ugoTypes;
			_colorProvider = colorProvider;
		}

		public void AddElement(ElementModelBase elementModel, IAcadNet net, EBimModelBuilder modelBuilder)
		{
			ThrowIf.Argument.IsNull(elementModel);
			ThrowIf.Argument.IsNull(net);
			ThrowIf.Argument.IsNull(modelBuilder);

			var acadObject = net.OpenObject(elementModel.Owner);
			if (acadObject == null)
			{
				return;
			}

			// Connector types are checked before combined-element parts, so a type carrying both
			// attributes takes the connector route.
			if (acadObject.GetType().GetCustomAttribute<EBimConnectorAttribute>() != null)
			{
				AddConnector(elementModel, acadObject, modelBuilder);
				return;
			}

			if (acadObject.GetType().GetCustomAttribute<EBimCombinedElementPartAttribute>() != null)
			{
				AddCombinedElementPart(elementModel, acadObject, modelBuilder);
				return;
			}

			var graphics = new List<IEBimGraphic>();

			var viewParts = elementModel.ViewParts;
			// This pass changes the view parts in place before any graphic is created.
			foreach (var viewPart in viewParts)
			{
				// Поворачиваем по оси X -X,
				// т.к. чертежи представлены таким образом,
				// что ось X смотрит вниз (-Z).
				if (!viewPart.Is3DRotateByUgo)
				{
					// AngleTo measures AxisX against the X axis around Z. The negated angle is
					// passed as the first of the three rotations.
					var angle = elementModel.AxisX.AngleTo(Point3d.AxeX, Point3d.AxeZ);
					viewPart.Rotate(-angle, 0.0, 0.0);
				}
			}

			// Evaluated after the X rotation, so when a reset is chosen it is applied to the
			// already rotated parts.
			var needResetRotation = NeedResetRotation(viewParts);

			foreach (var viewPart in viewParts)
			{
				if (needResetRotation)
				{
					viewPart.ResetRotation();
				}

				var type = viewPart.GetType();
				// View parts with no registered factory are skipped without error.
				if (_factories.TryGetValue(type, out var factory))
				{
					// Create is found by name on the factory's concrete type and receives the view
					// part and the color.
					var method = factory.GetType().GetMethod("Create") ?? throw new MissingMethodException("Create");
					var color = _colorProvider
						.GetColor(elementModel, viewPart)
						.ToRBimColor();
					var element = method.Invoke(factory, new object[] { viewPart, color }) as IEBimGraphic;
					graphics.Add(element);
				}
			}

			if (graphics.IsEmpty())
			{
				return;
			}

			// Uses the same order-sensitive 397 combination as the connector factory. The empty
			// case returned above, so the unseeded Aggregate has at least one element.
			var graphicCode = graphics
				.Select(o => o.GetChecksum())
				.Aggregate((sum1, sum2) => (sum1 * 397) ^ sum2);
			var eBimElement = CreateElement(acadObject, elementModel, graphicCode);
			modelBuilder.AddElement(eBimElement, graphics);
		}

		/// <summary>
		/// Each view part becomes its own connector. Line parts give their two endpoints shifted by
		/// the model's Center. Section traces give curve points rotated about Z by the AxisX angle,
		/// then shifted. Any other view part type throws ArgumentOutOfRangeException.
		/// </summary>
		private void AddConnector(IBuildingModelObject elementModel, IAcadObject acadObject, EBimModelBuilder modelBuilder)
		{
			var transformation = elementModel.ToTransformation();
			foreach (var viewPart in elementModel.ViewParts)
			{
				var points = new List<Position3D>();
				
				switch (viewPart)
				{
					case LineViewPart line:
						points.Add((line.Point1 + elementModel.Center).ToPosition3DFromMm());
						points.Add((line.Point2 + elementModel.Center).ToPosition3DFromMm());
						break;
					
					case SectionTraceViewPart trace:
						double angle = elementModel.AxisX.AngleTo(Point3d.AxeX, Point3d.AxeZ);
						points.AddRange(trace.CurvePoints.Select(point => (point.RotateBy(angle, Point3d.AxeZ) + elementModel.Center).ToPosition3DFromMm()));
						break;

					default:
						throw new ArgumentOutOfRangeException(nameof(viewPart));
				}
				
				_connectorFactory.AddConnector(acadObject, new List<IViewPart> { viewPart}, points, transformation, modelBuilder, elementModel);
			}
		}

		/// <summary>
		/// Shapes are gathered as in AddElement, but without the X rotation or the rotation reset.
		/// </summary>
		private void AddCombinedElementPart(IBuildingModelObject elementModel, IAcadObject acadObject, EBimModelBuilder modelBuilder)
		{
			var shapes = new List<IEBimGraphic>();

			foreach (var viewPart in elementModel.ViewParts)
			{
				var type = viewPart.GetType();
				if (_factories.TryGetValue(type, out var factory))
				{
					var method = factory.GetType().GetMethod("Create") ?? throw new MissingMethodException("Create");
					var color = _colorProvider
						.GetColor(elementModel, viewPart)
						.ToRBimColor();
					var element = method.Invoke(factory, new object[] { viewPart, color }) as IEBimGraphic;
					shapes.Add(element);
				}
			}

			// An object that is its own main owner carries the element and properties of the
			// combined element. Other parts carry only shapes and attach to the main owner's id.
			if (acadObject.MainOwner.AcId.Equals(acadObject.AcId))
			{
				// The inverse of the frame built from the model's axes at the origin, passed along
				// with the main part.
				var toFCS = new Matrix3d(Point3d.Zero, elementModel.AxisX, elementModel.AxisY, elementModel.AxisZ).Inverse();
				var graphicCode = shapes
					.Select(o => o.GetChecksum())
					.Aggregate(0, (sum1, sum2) => (sum1 * 397) ^ sum2);
				var eBimElement = CreateElement(acadObject, elementModel, graphicCode);
				var part = new CombinedElementMainPart(eBimElement, shapes, toFCS);

				modelBuilder.AddCombinedElementMainPart(part, acadObject.AcId);
			}
			else
			{
				var part = new CombinedElementPart(shapes);
				modelBuilder.AddCombinedElementPart(part, acadObject.MainOwner.AcId);
			}
		}

		/// <summary>
		/// Properties come from PropertiesObject when it is set, and from the object otherwise. The
		/// family name ends with the graphic code, so equal names with different graphics stay
		/// distinct.
		/// </summary>
		private EBimElement CreateElement(IAcadObject acadObject, IBuildingModelObject elementModel, int graphicCode)
		{
			var obj = elementModel.PropertiesObject ?? acadObject;
			var properties = _propertiesGenerator.CreateEBimProperties(obj);
			var transformation = elementModel.ToTransformation();

			var position = elementModel.Center.ToPosition3DFromMm();
			var familyName = $"{GetFamilyName(acadObject)}_{graphicCode}";
			return new EBimElement(acadObject.GetType().Name,
				position,
				properties,
				transformation,
				familyName,
				acadObject.AcId.ToEBimGlobalId());
		}

		/// <summary>
		/// Types marked EBimTitleNameAttribute use TitleName; other types use DbTitle when RefToDb
		/// is set. An empty name falls back to the AcId text, and a TryGetTypeId result of -1 gives
		/// "Unknown". Example: type name "T", name "N" and one EBimAdditionalNameAttribute property
		/// holding 5 give "T_N 5", after which forbidden characters become spaces.
		/// </summary>
		private string GetFamilyName(IAcadObject acadObject)
		{
			string name;
			var type = acadObject.GetType();
			var typeId = _ugoTypes.TryGetTypeId(type);
			var typeName = typeId != -1 ? _ugoTypes.GetTypeName(typeId) : "Unknown";
			if (type.GetCustomAttribute<EBimTitleNameAttribute>() != null)
			{
				name = acadObject.TitleName;
			}
			else
			{
				name = ((IRefToDb)acadObject).RefToDb == null ? acadObject.TitleName : acadObject.DbRef.DbTitle;
			}
			if (string.IsNullOrEmpty(name))
			{
				name = acadObject.AcId.ToString();
			}
			name = typeName + "_" + name;

			var additionalNameProperties = type
				.GetProperties()
				.Where(property => property.IsDefined(typeof(EBimAdditionalNameAttribute)));
			name = additionalNameProperties
				.Aggregate(name, (current, property) => $"{current} {property.GetValue(acadObject)}");

			EBimConstants.ForbiddenChars.ForEach(c => name = name.Replace(c, " "));
			name = name.Trim();
			return name;
		}

		/// <summary>
		/// Returns true only when every adjacent pair of view parts are ICenterProvider with
		/// zero-length centers and rotations equal within 0.00001. An empty list gives false, and a
		/// single part gives true because the loop never runs.
		/// </summary>
		private bool NeedResetRotation(IReadOnlyList<IViewPart> viewParts)
		{
			if (viewParts.Count == 0)
			{
				return false;
			}

			for (var i = 0; i < viewParts.Count - 1; i++)
			{
				var part1 = viewParts[i];
				var part2 = viewParts[i + 1];
				if (part1 is ICenterProvider cp1 && part2 is ICenterProvider cp2)
				{
					if (cp1.Center.IsZeroLength && cp2.Center.IsZeroLength 
												&& part1.AlphaRot.EqualsWithEpsilon(part2.AlphaRot, 0.00001)
					                            && part1.BetaRot.EqualsWithEpsilon(part2.BetaRot, 0.00001)
					                            && part1.GammaRot.EqualsWithEpsilon(part2.GammaRot, 0.00001))
					{
						continue;
					}

					return false;
				}
				
				return false;
			}

			return true;
		}
	}
}
