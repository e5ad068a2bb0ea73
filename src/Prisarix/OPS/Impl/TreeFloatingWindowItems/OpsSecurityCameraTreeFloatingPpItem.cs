/*
 * Shows a security camera drawing object as an item in the tree floating property grid. The class
 * attributes link it to the camera type and to its context menu class. Each editable property
 * writes straight to the wrapped camera, then calls UpdateObjectView, then SaveMe. That way the
 * drawing is redrawn and the change is stored on every edit. The three distance properties have no
 * setter and only show values the camera reports. Attributes on each property set its order,
 * localized caption, category, converter, editor and, for some, a reset item, a dynamic filter or
 * a dynamic description.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.CAE.TreeFloatingPropertyPage;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Db.DbTables.VideoSurveillance;
using Prisarix.OPS.Impl.Devices.VideoSurveillance;
using static Prisarix.OPS.Impl.PropertyVisible.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.VideoSurveillance;
using Prisarix.OPS.Localization;
using Prisarix.OPS.OpsImages;
using Prisarix.Reflection;
using Prisarix.Studio.Forms;
using Prisarix.OPS.Impl.PropertyVisible;
using OpsLocalization = Prisarix.OPS.Localization.ObjectLibOpsLocalizationDictionary;

namespace Prisarix.OPS.Impl.TreeFloatingWindowItems
{
	[TreeFloatingPpItem(typeof(OpsSecurityCamera))]
	[PropertyGridMenuProvider(typeof(OpsSecurityCameraTreeFloatingPpItemMenu))]
	internal sealed class OpsSecurityCameraTreeFloatingPpItem : TreeFloatingPpItem, IOpsSecurityCameraTreeFloatingPpItem
	{
		public OpsSecurityCameraTreeFloatingPpItem(IAcadObject camera)
			: base(camera)
		{
		}

		/// <summary>
		/// The as-cast gives null when the wrapped object is not an IOpsSecurityCamera. Every
		/// property below dereferences this without a check.
		/// </summary>
		public IOpsSecurityCamera SecurityCamera => Object as IOpsSecurityCamera;


		/// <summary>
		/// Changing the database id also calls OnTextChanged after saving, unlike the other
		/// setters. RefreshProperties.All makes the grid re-read every property after this one
		/// changes.
		/// </summary>
		[PropertyOrder(100)]
		[Property(Text = Prisarix.PlatformLocalizationDictionary.DbId, Category = Prisarix.PlatformLocalizationDictionary.Geometry, HasResetMenuItem = true)]
		[TypeConverter(typeof(DbIdConverter<DbOpsSecurityCamera>))]
		[RefreshProperties(RefreshProperties.All)]
		[Editor(typeof(DbIdEditor<OpsDeviceFloatingPpItemDbIdChanger>), typeof(UITypeEditor))]
		public int DbId
		{
			get => SecurityCamera.DbIdPrp;
			set
			{
				SecurityCamera.DbIdPrp = value;
                // The order is: assign, redraw, then save.
                UpdateObjectView();
				SecurityCamera.SaveMe();
				OnTextChanged();
			}
		}

		[PropertyOrder(101)]
		[Property(Text = Prisarix.PlatformLocalizationDictionary.MountingHeight, Category = Prisarix.PlatformLocalizationDictionary.Geometry)]
		public double MountingHeightMm
		{
			get => SecurityCamera.MountingHeightMm;
			set
			{
				SecurityCamera.MountingHeightMm = value;
                UpdateObjectView();
                SecurityCamera.SaveMe();
			}
		}


		/// <summary>
		/// Whether the lens row is shown is decided at run time by the filter type named in this
		/// attribute.
		/// </summary>
		[DynamicPropertyFilter(typeof(SecurityCameraDbIsNullOrTypeIsComplex))]
		[PropertyOrder(102)]
		[Property(Text = OpsLocalization.Lens, Category = Prisarix.PlatformLocalizationDictionary.Geometry, HasResetMenuItem = true, EditorType = typeof(DbIdEditorT<DbOpsObjectiveLens>))]
		[TypeConverter(typeof(DbIdConverter<DbOpsObjectiveLens>))]
		public int ObjectiveLensDbId
		{
			get => SecurityCamera.ObjectiveLensDbId;
			set
			{
				SecurityCamera.ObjectiveLensDbId = value;
                UpdateObjectView();
				SecurityCamera.SaveMe();
			}
		}

		/// <summary>
		/// Changing this flag redraws the object at once through UpdateObjectView.
		/// </summary>
		[Property(Text = OpsLocalization.ShowEditableZone, Category = OpsLocalization.SecurityCameras)]
		[PropertyOrder(200)]
		public bool IsShowObservationZone
		{
			get => SecurityCamera.IsShowObservationZone;
			set
			{
                SecurityCamera.IsShowObservationZone = value;
				UpdateObjectView();
                SecurityCamera.SaveMe();
			}
		}


		[PropertyOrder(210)]
		[Property(Text = OpsLocalization.Resolution, Category = OpsLocalization.SecurityCameras)]
		public int Resolution
		{
			get => SecurityCamera.Resolution;
			set
			{
				SecurityCamera.Resolution = value;
                UpdateObjectView();
                SecurityCamera.SaveMe();
			}
		}


		[PropertyOrder(220)]
		[Property(Text = OpsLocalization.BetaAngle, Category = OpsLocalization.SecurityCameras)]
		public double BetaAngle
		{
			get => SecurityCamera.BetaAngle;
			set
			{
				SecurityCamera.BetaAngle = value;
                UpdateObjectView();
                SecurityCamera.SaveMe();
			}
		}

		[PropertyOrder(230)]
		[Property(Text = OpsLocalization.Detailing, Category = OpsLocalization.SecurityCameras)]
		public double Detailing
		{
			get => SecurityCamera.Detailing;
			set
			{
				SecurityCamera.Detailing = value;
                UpdateObjectView();
                SecurityCamera.SaveMe();
			}
		}

		/// <summary>
		/// There is no setter, so the grid shows this as read-only. The value is read from the
		/// camera each time the grid asks for it.
		/// </summary>
		[PropertyOrder(240)]
		[Property(Text = OpsLocalization.DistanceOfDetection, Category = OpsLocalization.SecurityCameras)]
		public double DistanceOfDetection => SecurityCamera.DistanceOfDetection;


		[PropertyOrder(250)]
		[Property(Text = OpsLocalization.DistanceOfRecognition, Category = OpsLocalization.SecurityCameras)]
		public double DistanceOfRecognition => SecurityCamera.DistanceOfRecognition;


		[PropertyOrder(260)]
		[Property(Text = OpsLocalization.DistanceOfIdentification, Category = OpsLocalization.SecurityCameras)]
		public double DistanceOfIdentification => SecurityCamera.DistanceOfIdentification;


		/// <summary>
		/// The description text comes from the nested type in PropertyBuilder, which is built from
		/// this item's camera.
		/// </summary>
		[PropertyOrder(270)]
		[DynamicPropertyDescription(typeof(PropertyBuilder.PropertyBuilder.OpsSecurityCameraFocalDistanceDescription))]
		[Property(Text = OpsLocalization.FocalDistance, Category = OpsLocalization.SecurityCameras)]
		public double FocalDistance
		{
			get => SecurityCamera.FocalDistance;
			set
			{
				SecurityCamera.FocalDistance = value;
                UpdateObjectView();
				SecurityCamera.SaveMe();
			}
		}

		/// <summary>
		/// A new one-element list is built on every read.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<Enum> Images => new System.Collections.Generic.List<Enum>()
		{
			OpsImages.OpsImages.SecurityCamera1v
		};
	}
}
