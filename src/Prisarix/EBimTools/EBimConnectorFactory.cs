/*
 * Turns a connector model, or a single view part handed over by the element factory, into a
 * serialized connector and registers it with the model builder. The connector gets one profile for
 * each usable view part. Profile factories are registered at construction under the type named in
 * their EBimProfileFactoryAttribute. They are later looked up by the runtime type of a section
 * item and called through reflection. Objects whose type carries EBimCombinedElementPartAttribute
 * are added as combined-element parts attached to their main owner instead. The connector name
 * joins a cleaned object name with a checksum code of its profiles.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Acad.ViewParts;
using Prisarix.Data;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.EBimSerializer.Serialize.Profiles;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimTools.CombinedElements;
using Prisarix.EBimTools.Extensions;
using Prisarix.EBimTools.ProfileFactories.CachedFactories;
using Prisarix.Extensions;
using Prisarix.Geometry.Objects;
using Prisarix.Utils.Point3d;
using Prisarix.ValueObjects.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Prisarix.Common.Guard;
using EBimConnector = Prisarix.EBimSerializer.Serialize.Connector;

namespace Prisarix.EBimTools
{
	[EBimElementFactory(typeof(ConnectorModel))]
	public sealed class EBimConnectorFactory : IEBimElementFactory<ConnectorModel>, IEBimConnectorFactory
	{
		private readonly IEBimPropertyGenerator _propertiesGenerator;
		private readonly IModelObjectColorProvider _colorProvider;
		/// <summary>
		/// Keyed by the section item type named in each factory's attribute. A factory without the
		/// attribute is never registered, and two factories naming the same type make the
		/// constructor throw from Dictionary.Add.
		/// </summary>
		private readonly Dictionary<Type, IEBimProfileCachedFactory> _factories = new();

		public EBimConnectorFactory(IEBimPropertyGenerator propertiesGenerator,
			IReadOnlyList<IEBimProfileCachedFactory> factories,
			IModelObjectColorProvider colorProvider)
		{
			ThrowIf.Argument.IsNull(propertiesGenerator);
			ThrowIf.Argument.IsNull(factories);
			ThrowIf.Argument.IsNull(colorProvider);

			foreach (var factory in factories)
			{
				var attr = factory.GetType().GetCustomAttribute<EBimProfileFactoryAttribute>();
				if (attr != null)
				{
					_factories.Add(attr.Type, factory);
				}
			}

			_colorProvider = colorProvider;
			_propertiesGenerator = propertiesGenerator;
		}

		public void AddElement(ConnectorModel connectorModel, IAcadNet net, EBimModelBuilder modelBuilder)
		{
			ThrowIf.Argument.IsNull(connectorModel);
			ThrowIf.Argument.IsNull(net);
			ThrowIf.Argument.IsNull(modelBuilder);

			// An owner the net cannot open yields null, and the model is then skipped without
			// error.
			var acadObject = net.OpenObject(connectorModel.Owner);
			if (acadObject == null)
			{
				return;
			}

			// Combined-element parts take a separate path and never become standalone connectors.
			if (acadObject.GetType().GetCustomAttribute<EBimCombinedElementPartAttribute>() != null)
			{
				AddCombinedElementPart(connectorModel, acadObject, modelBuilder);
				return;
			}

			var viewParts = connectorModel.ViewParts;
			var points = connectorModel.Points
				.Select(point => point.ToPosition3DFromMm())
				.ToList();
			var transformation = connectorModel.ToTransformation();
			AddConnector(acadObject, viewParts, points, transformation, modelBuilder, connectorModel);
		}

		/// <summary>
		/// Also called by EBimElementFactory once per view part, with points already converted and
		/// placed around the model's Center.
		/// </summary>
		public void AddConnector(IAcadObject acadObject,
							     IReadOnlyList<IViewPart> viewParts,
			                     IReadOnlyList<Position3D> points,
			                     Transformation transformation,
			                     EBimModelBuilder modelBuilder,
			                     IBuildingModelObject modelObject)
		{
			ThrowIf.Argument.IsNull(acadObject);
			ThrowIf.Argument.IsNull(viewParts);
			ThrowIf.Argument.IsNull(points);
			ThrowIf.Argument.IsNull(transformation);
			ThrowIf.Argument.IsNull(modelBuilder);
			ThrowIf.Argument.IsNull(modelObject);

			// With no view parts the connector still gets a profile, built from the default circle
			// section.
			if (viewParts.IsEmpty())
			{
				viewParts = new List<IViewPart> { DefaultViewPart() };
			}

			var profiles = new List<IEBimProfile>();
			foreach (var viewPart in viewParts)
			{
				// A LineViewPart contributes the default section and fixed color rather than its
				// own geometry. View part types other than these two are skipped.
				switch (viewPart)
				{
					case LineViewPart:
						profiles.Add(CreateProfile(DefaultViewPart(), DefaultColor()));
						break;
					case SectionTraceViewPart trace:
						var color = _colorProvider
							.GetColor(modelObject, viewPart)
							.ToRBimColor();
						profiles.Add(CreateProfile(trace, color));
						break;
				}
			}

			// Reached when every view part was of an unhandled type, and then no connector is
			// added.
			if (profiles.IsEmpty())
			{
				return;
			}

			var obj = modelObject.PropertiesObject ?? acadObject;
			var properties = _propertiesGenerator.CreateEBimProperties(obj);

			// Combines profile checksums in order: checksums 5 then 7 give (5 * 397) ^ 7 = 1990,
			// so the same profiles in another order give a different code. The unseeded Aggregate
			// needs at least one element, which the check above ensures.
			var graphicCode = profiles
				.Select(p => p.GetChecksum())
				.Aggregate((sum1, sum2) => (sum1 * 397) ^ sum2);
			var connector = new EBimConnector($"{GetName(acadObject)}_{graphicCode}",
				points,
				properties,
				transformation,
				acadObject.AcId.ToEBimGlobalId(),
				acadObject.GetType().Name);

			modelBuilder.AddConnector(connector, profiles);
		}

		/// <summary>
		/// Only SectionTraceViewPart entries produce shapes. The part is keyed by the main owner's
		/// id so the builder can attach it to that owner.
		/// </summary>
		private void AddCombinedElementPart(ConnectorModel connectorModel, IAcadObject acadObject, EBimModelBuilder modelBuilder)
		{
			var shapes = new List<IEBimGraphic>();
			foreach (var viewPart in connectorModel.ViewParts)
			{
				switch (viewPart)
				{
					case SectionTraceViewPart trace:
						var color = _colorProvider
							.GetColor(connectorModel, viewPart)
							.ToRBimColor();
						var points = connectorModel.Points
							.Select(point => point.ToPosition3DFromMm())
							.ToList();
						shapes.Add(new EBimSectionTraceGraphic(CreateProfile(trace, color), points));
						break;
				}
			}

			var part = new CombinedElementPart(shapes);
			modelBuilder.AddCombinedElementPart(part, acadObject.MainOwner.AcId);
		}

		/// <summary>
		/// Looks up the factory by the section item's runtime type and invokes its public Create
		/// method with the item, AlphaRot taken as radians, and the color. An unregistered section
		/// item type throws ArgumentOutOfRangeException.
		/// </summary>
		private IEBimProfile CreateProfile(SectionTraceViewPart viewPart, Color color)
		{
			if (_factories.TryGetValue(viewPart.SectionItem.GetType(), out var factory))
			{
				var method = factory.GetType().GetMethod("Create") 
					?? throw new MissingMethodException("Create");
				return method.Invoke(factory, new object[] { viewPart.SectionItem, Angle.FromRadians(viewPart.AlphaRot), color }) as IEBimProfile;
			}

			throw new ArgumentOutOfRangeException(nameof(viewPart));
		}

		/// <summary>
		/// The object must implement IRefToDb, or the cast throws. The database name is preferred
		/// over TitleName, and only the first property marked EBimCanalNameAttribute is appended.
		/// Forbidden characters then become spaces before trimming, so "A/B:" becomes "A B".
		/// </summary>
		private static string GetName(IAcadObject acadObject)
		{
			var name = ((IRefToDb)acadObject).RefToDb?.DbName ?? acadObject.TitleName;

			var property = acadObject.GetType()
				.GetProperties()
				.FirstOrDefault(property => property.IsDefined(typeof(EBimCanalNameAttribute)));
			if (property != null)
			{
				name = $"{name} {property.GetValue(acadObject)}";
			}

			EBimConstants.ForbiddenChars.ForEach(c => name = name.Replace(c, " "));
			return name.Trim();
		}

		private static SectionTraceViewPart DefaultViewPart()
		{
			return new SectionTraceViewPart(true)
			{
				SectionItem = new CircleSectionItem(10.0, 0.0, 0.0)
			};
		}

		private static Color DefaultColor()
		{
			return new Color(128, 128, 128, 0);
		}
	}
}
