/*
 * Turns the opening kits placed on each floor into rows of the penetration report. The base
 * command calls these overrides: LoadNet also refreshes the resolver's rooms, BuildAreaTree groups
 * by building and floor, CreateSettings picks the pattern, and FillAreaTree asks GetFloorRecords
 * for each floor contour's rows. Each DbSpaceElement of a kit whose utility object is a DbOpening
 * becomes one PenetrationTableRecord. Values are stored as preformatted strings: sizes use "0.##",
 * missing values become "-", and heights add the kit's mounting height to the element's Z.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Acad.Net;
using Prisarix.CAE.Db.DbDevice.Opening;
using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Objects.Opening;
using Prisarix.CAE.Report._Common;
using Prisarix.CAE.Report.AreaDocuments;
using Prisarix.CAE.Report.Penetration.Attributes;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Platform.PlatformIfaces;

namespace Prisarix.CAE.Report.Penetration;

public sealed class PenetrationReportUpdateCommand : ReportAreaDocumentCommand<PenetrationReport, PenetrationTableRecord>
{
	/// <summary>
	/// Answers room and floor questions for opening kits; LoadNet refreshes it for the current net
	/// and CreateInstallHeight asks it for a kit's bottom floor.
	/// </summary>
	private readonly IOpeningPositionResolverService _penetrationPositionResolver;

	public PenetrationReportUpdateCommand(ICaeApplication caeApplication, IMessageBox messageBoxOutput,
		IDocReportSettingsService docReportSettings, IAcadNetFactory netFactory,
		IOpeningPositionResolverService penetrationPositionResolver)
		: base(caeApplication, messageBoxOutput, docReportSettings, netFactory)
	{
		Guard.ThrowIf.Argument.IsNull(penetrationPositionResolver, nameof(penetrationPositionResolver));
		_penetrationPositionResolver = penetrationPositionResolver;
	}

	protected override void LoadNet(IAcadNet net)
	{
		// The base load runs first, so the resolver updates rooms against the net as the base left
		// it.
		base.LoadNet(net);
		_penetrationPositionResolver.UpdateRoomsForOpening(net);
	}

	protected override ReportAreaTree<PenetrationTableRecord> BuildAreaTree(IAcadNet net)
	{
		return ReportAreaTreeBuilder.BuildByBuildingAndFloor<PenetrationTableRecord>(net);
	}

	protected override ReportAreaDocumentSettings<PenetrationTableRecord> CreateSettings(ReportDocument rootReport)
	{
		// Documents are built from the pattern returned by GetPattern under the root report's
		// document type name.
		var factory = new DocBuilderReportFactory<PenetrationTableRecord>(GetPattern(), rootReport.DocumentTypeName);
		return new ReportAreaDocumentSettings<PenetrationTableRecord>(
			factory,
			AncestorChainNaming.Instance,
			ReportAreaDocumentScope.AllNodes);
	}

	protected override IReadOnlyList<PenetrationTableRecord>? FillAreaTree(
		ReportAreaTree<PenetrationTableRecord> areaTree, IAcadNet net,
		ReportAreaDocumentSettings<PenetrationTableRecord> settings)
	{
		// Rows reach the tree through FillFromContours, which calls GetFloorRecords per floor
		// contour; the method itself returns null.
		areaTree.FillFromContours<IBuildingModelFloorContour>(GetFloorRecords);
		return null;
	}

	private List<PenetrationTableRecord> GetFloorRecords(IBuildingModelFloorContour floor)
	{
		var result = new List<PenetrationTableRecord>();
		// Only AcadOpeningKit area objects give rows; a floor without any yields an empty list.
		foreach (var firePenetration in floor.AreaObjects.OfType<AcadOpeningKit>())
		{
			result.AddRange(CreateRecords(firePenetration));
		}

		return result;
	}

	private IEnumerable<PenetrationTableRecord> CreateRecords(AcadOpeningKit firePenetration)
	{
		var dbFirePenetration = firePenetration.Db;
		// A kit without a database object adds no rows.
		if (dbFirePenetration is null)
		{
			yield break;
		}

		// The kit's TitleName serves as the penetration mark, the element's Label as the opening
		// mark, and the element is kept for its Z position.
		var openingInfos =
			dbFirePenetration.Items.OfType<DbSpaceElement>()
				.Where(
					(se) =>
						se.UtilityObject is DbOpening).Select(se =>
					new OpeningInfo(firePenetration, dbFirePenetration, firePenetration.TitleName,
						se.UtilityObject as DbOpening,
						se.Label,
						se)).ToList();
		foreach (var openingInfo in openingInfos)
		{
			if (openingInfo == null)
			{
				continue;
			}

			yield return CreateOpeningRecord(openingInfo);
		}
	}

	private PenetrationTableRecord CreateOpeningRecord(OpeningInfo openingInfo)
	{
		// Length is the Length of a circular opening and the Depth of any other; "0.##" keeps up
		// to two decimals, so 150.456 prints as 150.46 and 200.0 as 200.
		var length = GetLength(openingInfo).ToString("0.##");
		// Height and width are filled only for rectangular openings and diameter only for circular
		// ones; the others show "-".
		var height = openingInfo.DbOpening.Form == OpeningForm.Rectangular ? openingInfo.DbOpening.Height.ToString("0.##") : "-";
		var width = openingInfo.DbOpening.Form == OpeningForm.Rectangular ? openingInfo.DbOpening.Width.ToString("0.##") : "-";
		var diameter = openingInfo.DbOpening.Form == OpeningForm.Circular ? openingInfo.DbOpening.Diameter.ToString("0.##") : "-";
		// M-suffixed values pass through from the kit unchanged, while the Mm values are numbers
		// formatted with the invariant culture.
		var result = new PenetrationTableRecord
		{
			Mark = CreateMark(openingInfo.FirePenetrationMark, openingInfo.OpeningMark),
			FloorAndRoomNumbers = CreateFloorAndRoomNumbers(openingInfo),
			OpeningSize = CreateOpeningSize(openingInfo.DbOpening),
			Length =  length,
			Height = height,
			Width = width,
			Diameter = diameter,
			InstallHeight = CreateInstallHeight(openingInfo),
			BottomLevel = CreateBottomLevel(openingInfo),
			Origin = openingInfo.FirePenetration.From,
			Destination = openingInfo.FirePenetration.To,
			Remark = openingInfo.FirePenetration.Remark,
			Description = openingInfo.FirePenetration.Description,
			Usage = openingInfo.FirePenetration.Usage,
			FireResistanceLimit = openingInfo.FirePenetration.FireResistanceLimit,
			
			HeightNoteInM = openingInfo.FirePenetration.HeightNoteInM,
			HeightNoteInMm = openingInfo.FirePenetration.HeightNoteInMm.ToString(CultureInfo.InvariantCulture),
			AbsHeightNoteInM = openingInfo.FirePenetration.AbsHeightNoteInM,
			AbsHeightNoteInMm = openingInfo.FirePenetration.AbsHeightNoteInMm.ToString(CultureInfo.InvariantCulture),
			Dimensions =  CreateDimensions(openingInfo.DbOpening),
			BottomLevelM = openingInfo.FirePenetration.BottomLevel,
			BottomLevelMm = openingInfo.FirePenetration.BottomLevelInMm.ToString(CultureInfo.InvariantCulture),
			AbsBottomLevelM = openingInfo.FirePenetration.AbsBottomLevel,
			AbsBottomLevelMm = openingInfo.FirePenetration.AbsBottomLevelInMm.ToString(CultureInfo.InvariantCulture),
			CenterHeightInM = openingInfo.FirePenetration.CenterHeightInM,
			CenterHeightInMm = openingInfo.FirePenetration.CenterHeightInMm.ToString(CultureInfo.InvariantCulture),
			AbsCenterHeightInM = openingInfo.FirePenetration.AbsCenterHeightInM,
			AbsCenterHeightInMm = openingInfo.FirePenetration.AbsCenterHeightInMm.ToString(CultureInfo.InvariantCulture),
			BuildingIndex = CreateBuildingIndex(openingInfo.FirePenetration),
			RoomFloor = CreateRoomFloor(openingInfo.FirePenetration),
		};
		return result;
	}

	/// <summary>
	/// The kit's FromContour decides: a RoomContour is checked first, then a floor contour; any
	/// other contour, or none, gives "-".
	/// </summary>
	private string CreateRoomFloor(AcadOpeningKit acadOpeningKit)
	{
		if (acadOpeningKit.FromContour is RoomContour roomContour)
		{
			return roomContour.RoomFloor.ToString();
		}

		if (acadOpeningKit.FromContour is IBuildingModelFloorContour contour)
		{
			return contour.RoomFloor.ToString();
		}

		return "-";
	}

	/// <summary>
	/// Same lookup order as CreateRoomFloor, returning the building index instead.
	/// </summary>
	private string CreateBuildingIndex(AcadOpeningKit acadOpeningKit)
	{
		if (acadOpeningKit.FromContour is RoomContour roomContour)
		{
			return roomContour.BuildingIndex.ToString();
		}

		if (acadOpeningKit.FromContour is IBuildingModelFloorContour contour)
		{
			return contour.BuildingIndex.ToString();
		}

		return "-";
	}

	/// <summary>
	/// Gives "-" only when From and To are both null or empty; otherwise From is trimmed and joined
	/// to To with "; ", so From "A" with To null gives "A; ".
	/// </summary>
	private string? CreateFloorAndRoomNumbers(OpeningInfo openingInfo)
	{
		if (String.IsNullOrEmpty(openingInfo.FirePenetration.From) && String.IsNullOrEmpty(openingInfo.FirePenetration.To))
		{
			return "-";
		}

		return $"{openingInfo.FirePenetration.From?.Trim()}; {openingInfo.FirePenetration.To}";
	}

	private string? CreateInstallHeight(OpeningInfo openingInfo)
	{
		// Non-horizontal kits report the FloorHeight of the bottom floor found by the resolver, or
		// "-" when none is found.
		if (openingInfo.FirePenetration.Orientation != ObjectOrientation.Horizontal)
		{
			var floorContour = _penetrationPositionResolver.GetBottomFloor(openingInfo.FirePenetration);
			var floorHeight = floorContour?.FloorHeight.ToString("0.##");
			if (floorHeight == null)
			{
				return "-";
			}

			return floorHeight;
		}

		// Horizontal kits report mounting height plus the element's Z, e.g. 1200 + 300 gives 1500.
		var mountingHeightMm = openingInfo.FirePenetration.MountingHeightMm + openingInfo.DbSpaceElementItem.Position.Z;
		return mountingHeightMm.ToString("0.##");
	}

	/// <summary>
	/// Subtracts half the vertical extent from mounting height plus Z: horizontal kits use half of
	/// GetLength, other circular openings half the diameter, the rest half the height; e.g.
	/// mounting 1000, Z 500, diameter 200 gives 1400.
	/// </summary>
	private string CreateBottomLevel(OpeningInfo openingInfo)
	{
		var length = GetLength(openingInfo);
		var mountingHeightMm = openingInfo.FirePenetration.MountingHeightMm + openingInfo.DbSpaceElementItem.Position.Z;
		if (openingInfo.FirePenetration.Orientation == ObjectOrientation.Horizontal)
		{
			return (mountingHeightMm - length / 2).ToString("0.##");
		}

		if (openingInfo.DbOpening.Form == OpeningForm.Circular)
		{
			return (mountingHeightMm - openingInfo.DbOpening.Diameter / 2).ToString("0.##");
		}

		return (mountingHeightMm - openingInfo.DbOpening.Height / 2).ToString("0.##");
	}

	/// <summary>
	/// Circular openings measure along Length, all other forms along Depth.
	/// </summary>
	private double GetLength(OpeningInfo openingInfo)
	{
		if (openingInfo.DbOpening.Form == OpeningForm.Circular)
		{
			return openingInfo.DbOpening.Length;
		}

		return openingInfo.DbOpening.Depth;
	}

	/// <summary>
	/// Circular openings show the diameter followed by Ø, e.g. 110Ø; others show width x height,
	/// e.g. 300x200.
	/// </summary>
	private string CreateOpeningSize(DbOpening dbOpening)
	{
		if (dbOpening.Form == OpeningForm.Circular)
		{
			return $"{dbOpening.Diameter:0.##}Ø";
		}

		return $"{dbOpening.Width:0.##}x{dbOpening.Height:0.##}";
	}

	/// <summary>
	/// The penetration mark is required: if it is blank the result is "-" even when an opening mark
	/// exists; both present give e.g. "P1 - 3".
	/// </summary>
	private string CreateMark(string? openingFirePenetrationMark, string? openingMark)
	{
		if (String.IsNullOrWhiteSpace(openingFirePenetrationMark))
		{
			return "-";
		}

		if (String.IsNullOrWhiteSpace(openingMark))
		{
			return openingFirePenetrationMark;
		}

		return openingFirePenetrationMark + " - " + openingMark;
	}

	/// <summary>
	/// Adds a third size: circular gives e.g. Ø110x500 with the length, others e.g. 300x200x250
	/// with the depth.
	/// </summary>
	private string? CreateDimensions(DbOpening dbOpening)
	{
		if (dbOpening.Form == OpeningForm.Circular)
		{
			return $"Ø{dbOpening.Diameter:0.##}x{dbOpening.Length}";
		}

		return $"{dbOpening.Width:0.##}x{dbOpening.Height:0.##}x{dbOpening.Depth}";
	}

	/// <summary>
	/// Carries everything one row needs so each Create helper takes a single argument; OpeningMark
	/// may be null.
	/// </summary>
	private sealed record OpeningInfo(
		AcadOpeningKit FirePenetration,
		DbOpeningKit DbFirePenetration,
		string FirePenetrationMark,
		DbOpening DbOpening,
		string? OpeningMark,
		IDbSpaceElementItem DbSpaceElementItem);
}
