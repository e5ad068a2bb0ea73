namespace Prisarix.ASU.Assistant {

	using System;
	using System.Collections.Generic;
	using System.Collections.Immutable;
	using System.Linq;
	using Prisarix.ASU.Core.ProjectModel;
	using Prisarix.CAE.AiBridge.Catalog;
	using Prisarix.CAE.AiBridge.Contract;
	using Prisarix.ObjectLib.ASU.Db.Project;
	using static System.Collections.Immutable.ImmutableArray;

	/// <summary>
	/// The addressing of the devices of cabinets: a device of a cabinet is given by the position of
	/// the cabinet and the position of the device, <c>KK1-12/1.3</c>
	/// </summary>
	public static class CabinetDeviceAddresses {

		#region Constants

		/// <summary> Separates the cabinet from the device in an address: <c>KK1-12/1.3</c> </summary>
		private const char Separator = '/';

		/// <summary>
		/// Where an address shows the name of a device after its position: <c>KK1-12/1.3 (МАК)</c>
		/// </summary>
		private const string NameStart = " (";

		/// <summary> The most addresses a failure names for a user to give over </summary>
		private const int MaxHints = 20;

		#endregion
		#region API

		/// <summary> The address of a device of a cabinet </summary>
		public static string Of(DbAsuCabinet cabinet, DbAsuCabinetDevice device) {

			Guard.ThrowIf.Argument.IsNull(cabinet);
			Guard.ThrowIf.Argument.IsNull(device);

			return $"{cabinet.Position}{Separator}{device.Position}";
		}

		/// <summary>
		/// The address of a device of a cabinet, the position alone of a device that stands in no
		/// cabinet
		/// </summary>
		public static string Of(DbAsuCabinetDevice device) {

			Guard.ThrowIf.Argument.IsNull(device);

			DbAsuCabinet? cabinet = device.Cabinet;

			return cabinet is null
				? device.Position
				: Of(cabinet, device);
		}

		/// <summary>
		/// The device a tool call gives <paramref name="address"/> for, the address of
		/// <see cref="Of(DbAsuCabinet, DbAsuCabinetDevice)"/>, optionally with the name of the
		/// device after it
		/// </summary>
		/// <exception cref="ToolFailure"> When no device of a cabinet has the address </exception>
		public static DbAsuCabinetDevice Find(AsuProjectModel model, string address) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(address);

			string wanted = address.Trim();

			// Which slash splits cabinet from device depends on the cabinets the model holds, not
			// on the text alone.
			int cut = CutOf(model, wanted);

			// A slash first or last leaves one side empty. A cut of -1 (no slash) is refused the
			// same way, with hints for the whole project.
			if (cut <= 0 || cut == wanted.Length - 1)
				throw new ToolFailure(
					"invalid_argument",
					$"'{wanted}' is no address of a device of a cabinet: give <cabinet>{Separator}<device>",
					Everywhere(model));

			string cabinetPosition = wanted[..cut].Trim();

			// The cabinet is checked here so that a missing cabinet gets its own message about
			// what a device address is. Find below would fail with the bare cabinet list instead.
			ImmutableArray<DbAsuCabinet> matching = CabinetPositions.Matching(model, cabinetPosition);

			if (matching.IsEmpty)
				throw new ToolFailure(
					"not_found",
					$"No cabinet has position '{cabinetPosition}': the device is a controller or a module standing in a "
						+ $"cabinet, <cabinet>{Separator}<device> as get_project gives it, never a field device or an element",
					Everywhere(model));

			// Fails as ambiguous when several cabinets share the position.
			DbAsuCabinet cabinet = CabinetPositions.Find(model, cabinetPosition);

			string position = wanted[(cut + 1)..].Trim();

			ImmutableArray<DbAsuCabinetDevice> devices = model.CabinetDevices.DevicesOf(cabinet);

			ImmutableArray<DbAsuCabinetDevice> matched = Positioned(devices, position);

			// When no position matches, the text is tried as a catalog name of a device, compared
			// after folding.
			if (matched.IsEmpty) matched =
				devices.Where(device => CatalogText.Fold(NameOf(device)) == CatalogText.Fold(position)).ToImmutableArray();

			int named = position.IndexOf(NameStart, StringComparison.Ordinal);

			// Last, text like "1.3 (МАК)" is cut at " (" so that the position alone is tried. This
			// accepts the form Named hands back as hints.
			if (matched.IsEmpty && named > 0) matched = Positioned(devices, position[..named]);

			switch (matched.Length) {
				case 0: throw new ToolFailure(
					"not_found",
					$"No device of cabinet {cabinet.Position} has position '{position}': get_project gives the addresses",
					Named(cabinet, devices).Take(MaxHints).ToImmutableArray());
				case 1: return matched[0];
				default: throw new ToolFailure(
					"ambiguous",
					$"Several devices of cabinet {cabinet.Position} are '{position}'",
					Named(cabinet, matched).Take(MaxHints).ToImmutableArray());
			}
		}

		/// <summary>
		/// Where <paramref name="wanted"/> ends in the cabinet position before the device
		/// position <br />
		/// A cabinet position may itself hold a slash, so the longest start of the address that is
		/// the position of a cabinet is taken
		/// </summary>
		private static int CutOf(AsuProjectModel model, string wanted) {

			// Tries slashes from the right, so the longest cabinet prefix wins. For "A/B/1.3",
			// cabinet "A/B" is taken before cabinet "A".
			for (int cut = wanted.LastIndexOf(Separator); cut > 0; cut = wanted.LastIndexOf(Separator, cut - 1))
				if (!CabinetPositions.Matching(model, wanted[..cut]).IsEmpty) return cut;

			// No prefix names a cabinet. The cut falls at the last slash before any name part, so
			// Find can report the unknown cabinet.
			int named = wanted.IndexOf(NameStart, StringComparison.Ordinal);

			// When the slash sits only inside the name part, this gives -1 or a cut past the
			// position, and Find rejects that form.
			return (named > 0 ? wanted[..named] : wanted).LastIndexOf(Separator);
		}

		/// <summary>
		/// Every address of a device of a cabinet <br />
		/// Given along a failure when the address a call got names no device, up to
		/// <see cref="MaxHints"/>
		/// </summary>
		private static ImmutableArray<string> Everywhere(AsuProjectModel model) =>
			model.Cabinets
				.All()
				.SelectMany(cabinet => Named(cabinet, model.CabinetDevices.DevicesOf(cabinet)))
				.Take(MaxHints)
				.ToImmutableArray();

		/// <summary>
		/// The devices of a cabinet with the position, whichever the spacing or the case a source
		/// wrote it in
		/// </summary>
		private static ImmutableArray<DbAsuCabinetDevice> Positioned(
			ImmutableArray<DbAsuCabinetDevice> devices, string position) =>
			devices.Where(device => string.Equals(device.Position.Trim(), position.Trim(), StringComparison.CurrentCultureIgnoreCase)).ToImmutableArray();

		/// <summary>
		/// The address of <paramref name="devices"/> of <paramref name="cabinet"/> with the name
		/// of them after the position, the form <see cref="Find"/> takes addresses in
		/// </summary>
		private static IEnumerable<string> Named(DbAsuCabinet cabinet, ImmutableArray<DbAsuCabinetDevice> devices) =>
			devices.Select(device => {

				string name = NameOf(device);

				// A device with no catalog name shows as its bare address.
				return name is null || name.Length <= 0 ? Of(cabinet, device) : $"{Of(cabinet, device)}{NameStart}{name})";
			});

		/// <summary>
		/// The name of a device set in the catalog of devices, blank when none is set
		/// </summary>
		private static string NameOf(ICatalogReference device) =>
			device.CatalogObject?.DbName?.Trim() ?? string.Empty;

		#endregion
	}
}
