using System;
using System.Collections.Immutable;
using Prisarix.Data;
using Prisarix.Guard;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Boards;
using Prisarix.ObjectLib.WireCommon.Db.DbScs.Panels;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A family of strips a surface carries, and how they are told apart in the catalogue.
/// Every make of wireway is one <see cref="DbScsShellUtility"/> table, so a rail and a duct
/// are the same rows and cannot be told apart by their class — it holds the kind as a code.
/// A rack's organizers are a table of their own.  This is the one place that says which is
/// which, so that space accounting and the editors that draw strips cannot disagree about it.
/// </summary>
public abstract class StripAccessory
{
	/// <summary>The directory a strip's material is read from.</summary>
	public abstract ImmutableArray<Type> Tables { get; }

	/// <summary>Whether a record is a strip of this family.</summary>
	public abstract bool Fits(IDbObject record);

	/// <summary>Makes an ordinary record of the table into one of this family.</summary>
	public abstract void Prepare(IDbObject record);

	/// <summary>The section a strip of this family takes: its thickness across the surface and its depth.</summary>
	internal abstract (double, double) SectionOf(IDbObject record);

	/// <summary>How many rack units a strip of this family takes.</summary>
	public int UnitsOf(IDbObject record) => RackUnits.Of(SectionOf(record).Item1);

	/// <summary>
	/// Rails and ducts both read from this one table; which family a record belongs to is decided
	/// by its kind code and slot size, never by the table alone.
	/// </summary>
	private static readonly ImmutableArray<Type> AccessoryTables = ImmutableArray.Create(typeof(DbScsShellUtility));
	private static readonly ImmutableArray<Type> OrganizerTables = ImmutableArray.Create(typeof(DbScsOrganaizerPanel));

	/// <summary>The vertical strips of a panelboard.</summary>
	public static StripAccessory Rail { get; } = new Accessory(ScsShellUtilityTypeEnum.Rail, 35, 7.5);

	/// <summary>The horizontal strips of a panelboard.</summary>
	public static StripAccessory Duct { get; } = new Accessory(ScsShellUtilityTypeEnum.Duct, 60, 60);

	/// <summary>The vertical strips, or wireways, of a rack.</summary>
	public static StripAccessory RackRail { get; } = new RackRailAccessory();

	/// <summary>The organizers of a rack.</summary>
	public static StripAccessory RackDuct { get; } = new Organizer();

	/// <summary>
	/// A record of the table kept from the age when each of these had a table of its own.
	/// A record that takes units is a rail; any other is the kind that asked for it.
	/// </summary>
	private static bool TakesUnits(DbScsShellUtility? accessory) =>
		accessory is not null && accessory.DbShellUtilityType == ScsShellUtilityTypeEnum.Rail && accessory.SlotSize >= 1;

	// The height of so many rack units, at least one.
	private static double ThicknessOf(int units) => Math.Max(1, units) * 44.45;

	/// <summary>
	/// One class serves both board rails and board ducts. They differ only in the kind code they
	/// match and the section used when a record gives none, e.g. 35 by 7.5 for a rail.
	/// </summary>
	private sealed class Accessory : StripAccessory
	{
		private readonly ScsShellUtilityTypeEnum _kind;
		private readonly double _defaultWidth;
		private readonly double _defaultHeight;

		public Accessory(ScsShellUtilityTypeEnum kind, double defaultWidth, double defaultHeight)
		{
			_kind = kind;
			_defaultWidth = defaultWidth;
			_defaultHeight = defaultHeight;
		}

		public override ImmutableArray<Type> Tables => AccessoryTables;

		public override bool Fits(IDbObject record)
		{
			ThrowIf.Argument.IsNull(record);
			var accessory = record as DbScsShellUtility;
			// A rail record with a slot size of one or more belongs to the rack family, so the
			// board rail family rejects it and no record is claimed by both.
			return accessory is not null && accessory.DbShellUtilityType == _kind && !TakesUnits(accessory);
		}

		public override void Prepare(IDbObject record)
		{
			ThrowIf.Argument.IsNull(record);
			if (record is DbScsShellUtility accessory)
				accessory.DbShellUtilityType = _kind;
		}

		/// <summary>
		/// A record that is not of the table, or whose width or height is zero or negative, falls
		/// back to the family's default for that side alone. Width 0 with height 10 gives (35, 10)
		/// for a rail.
		/// </summary>
		internal override (double, double) SectionOf(IDbObject record)
		{
			var accessory = record as DbScsShellUtility;
			return (accessory is not null && accessory.Width > 0 ? accessory.Width : _defaultWidth,
					accessory is not null && accessory.Height > 0 ? accessory.Height : _defaultHeight);
		}
	}

	private sealed class RackRailAccessory : StripAccessory
	{
		private const double DefaultDepth = 7.5;

		public override ImmutableArray<Type> Tables => AccessoryTables;

		public override bool Fits(IDbObject record)
		{
			ThrowIf.Argument.IsNull(record);
			var accessory = record as DbScsShellUtility;
			// Only the slot size tells a rack rail from a board rail, since both carry the Rail
			// code.
			return accessory is not null && TakesUnits(accessory);
		}

		public override void Prepare(IDbObject record)
		{
			ThrowIf.Argument.IsNull(record);
			if (record is not DbScsShellUtility accessory)
				return;

			// The code must be set before the slot size, because Fits needs both to claim the
			// record for this family.
			accessory.DbShellUtilityType = ScsShellUtilityTypeEnum.Rail;

			// Width is in rack units; one is the least a rail can take, and it cannot be set back to none.
			if (accessory.SlotSize == 0)
				accessory.SlotSize = 1;
		}

		internal override (double, double) SectionOf(IDbObject record)
		{
			var accessory = record as DbScsShellUtility;
			// Thickness comes from rack units, never from the record's width. A missing record or
			// a slot size of 0 still counts as one unit: 0 gives 44.45, and 2 gives 88.9.
			return (ThicknessOf(accessory?.SlotSize ?? 0),
					accessory is not null && accessory.Height > 0 ? accessory.Height : DefaultDepth);
		}
	}

	private sealed class Organizer : StripAccessory
	{
		private const double DefaultDepth = 60;

		public override ImmutableArray<Type> Tables => OrganizerTables;

		public override bool Fits(IDbObject record)
		{
			ThrowIf.Argument.IsNull(record);
			return record is DbScsOrganaizerPanel;
		}

		// An organizer's kind is its place in the dialog, not a code in the record.
		public override void Prepare(IDbObject record) { }

		internal override (double, double) SectionOf(IDbObject record)
		{
			var organizer = record as DbScsOrganaizerPanel;
			// As with rack rails, thickness counts units with a minimum of one, and depth falls
			// back to 60 when it is not positive.
			return (ThicknessOf(organizer is not null ? organizer.SlotSize : 0),
					organizer is not null && organizer.Depth > 0 ? organizer.Depth : DefaultDepth);
		}
	}
}
