/*
 * A floor alignment marker placed as a node. It stores a label, a zero level, a main-marker flag
 * and an optional reference to a local coordinate system contour, and these values are persisted
 * through the Ugo attributes. With no contour referenced, its contour is found geometrically from
 * its own position. Its rotation is shown in degrees and stored as a UGO direction vector. Static
 * helpers build and show the error text for floors that lack a marker.
 */
using System;
using System.ComponentModel;
using System.Text;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Localization;
using Prisarix.CAE.Model.Markers;
using Prisarix.Extensions;
using Prisarix.Platform;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Reflection;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;
using Guard = Prisarix.Common.Guard.Guard;

namespace Prisarix.Acad.BuildingModel
{
	/// <summary> Маркер совмещения в ИТП </summary>
	[UgoType(6508, Version = Version, Name = "TbFloorMarker", Text = CadToolwareLocalizationDictionary.МаркерСовмещения)]
	public sealed class TbFloorMarker : AcadNode, IFloorMarker
	{
		/// <summary>
		/// Passed to the UgoType attribute as the stored type version.
		/// </summary>
		public const int Version = 7;

		[UgoProperty(DefValue = true)]
		[PropertyOrder(100)]
		[Property(Text = CadToolwareLocalizationDictionary.ОсновнойМаркер, Category = CadToolwareLocalizationDictionary.МаркерСовмещения)]
		public bool IsMainFloorMarker { get; set; } = true;

		/// <summary>
		/// The reference is created here with this marker as its owner and is never replaced,
		/// because the property has no setter.
		/// </summary>
		public TbFloorMarker(IAcadNet net) : base(net)
		{
			LocalCoordinateSystemContourReference = new AcadObjectRef(this);
		}

		[UgoProperty]
		[PropertyOrder(110)]
		[Property(Text = CadToolwareLocalizationDictionary.ОбозначениеМаркера, Category = CadToolwareLocalizationDictionary.МаркерСовмещения)]
		public string MarkerLabel { get; set; }

		[UgoProperty(DefValue = 0d)]
		[PropertyOrder(115)]
		[Property(Text = CadToolwareLocalizationDictionary.НулеваяОтметка_Мм, Category = CadToolwareLocalizationDictionary.МаркерСовмещения)]
		public double ZeroLevel { get; set; }

		[UgoProperty(PrpType = PropertyType.Object)]
		public AcadObjectRef LocalCoordinateSystemContourReference { get; }

		public GlobalId LocalCoordinateSystemContourId => LocalCoordinateSystemContourReference.AcId;

		[PropertyOrder(120)]
		[Property(Text = CadToolwareLocalizationDictionary.СвязанныйКонтур, Description = CadToolwareLocalizationDictionary.ВСлучаеОтсутствияЯвнойПривязкиПринадлежностьМаркераБудетОпределятьсяГеометрически, Category = CadToolwareLocalizationDictionary.МаркерСовмещения, HasResetMenuItem = true)]
		[TypeConverter(typeof(LocalCoordinateSystemContourValuesProvider))]
		public ILocalCoordinateSystemContour LocalCoordinateSystemContour
		{
			// When the reference id is null, or has been reset, the contour is looked up
			// geometrically. Otherwise the referenced object is returned, which is null if it is
			// not an ILocalCoordinateSystemContour.
			get
			{
				var contour = LocalCoordinateSystemContourReference.RefObject as ILocalCoordinateSystemContour;

				// значение свойства стало null (сброшено)
				if (LocalCoordinateSystemContourId.IsNull)
				{
					return AreaObjectExtensions.GetContour<IBuildingModelFloorContour>(this);
				}

				return contour;
			}
			set => LocalCoordinateSystemContourReference.RefObject = value;
		}

		[PropertyOrder(130)]
		[Property(Text = CadToolwareLocalizationDictionary.УголПоворотаУГО_Градусы, Category = CadToolwareLocalizationDictionary.МаркерСовмещения)]
		public double RotationAngle
		{
			// Returns the angle of the UGO direction from the X axis about Z, in degrees rounded
			// to two places, so 33.3333 reads back as 33.33.
			get
			{
				var ugoRotAngle = GetUgoRotation().AngleTo(Point3d.AxeX, Point3d.AxeZ);
				var rotationAngle = Math.Round(ugoRotAngle.ToDegrees(), 2);
				return rotationAngle;
			}
			// The angle is turned into a direction by rotating the X axis about Z by the value in
			// radians.
			set
			{
				var zeroAngleVector = Point3d.AxeX;
				var rotated = zeroAngleVector.GetRotated(Point3d.AxeZ, value.ToRadians());
				SetUgoRotation(rotated);
			}
		}

		/// <summary>
		/// Shows the text from ErrorMessageForMissingMarkers in an information box with only an OK
		/// button.
		/// </summary>
		public static void ShowErrorForMissingMarkers(System.Collections.Generic.IReadOnlyList<int> floorNumbers)
		{
			var message = ErrorMessageForMissingMarkers(floorNumbers);
			CwPlatform.ResolveNotNull<IMessageBox>()
			          .Show(message, CadToolwareLocalizationDictionary.ОшибкаПостроенияМодели.GetLocalizedString<CadToolwareLocalizationDictionary>(), MessageBoxButton.OK, MessageBoxImage.Information);
		}

		/// <summary>
		/// Floor numbers are joined with ", ", so [1, 3] gives "1, 3". More than one floor selects
		/// the plural format; one floor, or none, selects the singular. The format's first argument
		/// is the joined list and its second is the "marker not set" text. A missing localized
		/// format throws through Guard.
		/// </summary>
		public static string ErrorMessageForMissingMarkers(System.Collections.Generic.IReadOnlyList<int> floorNumbers)
		{
			var stringBuilder = new StringBuilder();
			foreach (var floorNumber in floorNumbers)
			{
				if (stringBuilder.Length != 0)
					stringBuilder.Append(", ");

				stringBuilder.Append(floorNumber);
			}

			var fStr = floorNumbers.Count > 1
				? CadToolwareLocalizationDictionary.НаЭтажах_0__1_.GetLocalizedString<CadToolwareLocalizationDictionary>()
				: CadToolwareLocalizationDictionary.НаЭтаже_0__1_.GetLocalizedString<CadToolwareLocalizationDictionary>();

			Guard.ThrowIf.Variable.IsNull(fStr);
			return string.Format(fStr, stringBuilder, CadToolwareLocalizationDictionary.НеЗаданМаркерСовмещения_.GetLocalizedString<CadToolwareLocalizationDictionary>());
		}

		/// <summary>
		/// Lists the contour's identifier and name, or a "not linked" line when there is no
		/// contour. Next comes the position, where Z is replaced by ZeroLevel, and then the
		/// rotation angle. All numbers show at most two decimals.
		/// </summary>
		protected override string GetTooltipString()
		{
			var sb = new StringBuilder();

			var lc = LocalCoordinateSystemContour;
			if (lc == null)
				sb.AppendLine(CadToolwareLocalizationDictionary.МаркерСовмещенияНеСвязанСКонтуром.GetLocalizedString<CadToolwareLocalizationDictionary>());
			else
			{
				sb.AppendLine(LocalCoordinateSystemContourDisplayHelper.GetIdentifier(lc));
				sb.AppendLine(LocalCoordinateSystemContourDisplayHelper.GetName(lc));
			}

			var p = AreaPosition;
			sb.AppendLine($"[{p.X:0.##}, {p.Y:0.##}, {ZeroLevel:0.##}]");
			sb.AppendFormat(CadToolwareLocalizationDictionary.УголПоворотаВокругZ__0_.GetLocalizedString<CadToolwareLocalizationDictionary>(), RotationAngle.ToString("0.##"));
			return sb.ToString();
		}
	}
}
