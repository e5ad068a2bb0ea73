namespace Prisarix.ASU.Assistant {

	using Prisarix.ASU.Core.ProjectModel;
	using Prisarix.CAE.AiBridge.Calls;
	using Prisarix.CAE.AiBridge.Contract;
	using Prisarix.ObjectLib.ASU.Db.Catalog.Devices;
	using Prisarix.ObjectLib.ASU.Db.Project;

	/// <summary>
	/// The part of the tools of the assistant that put a device into a cabinet given by its position
	/// </summary>
	internal static class DeviceCabinets {

		#region Functions

		/// <summary>
		/// The cabinet a call gives <paramref name="position"/> for,
		/// <b>null</b> where the call speaks of no cabinet
		/// </summary>
		/// <exception cref="ToolFailure"> When no cabinet has the position </exception>
		public static DbAsuCabinet? Find(AsuProjectModel model, string? position) {

			Guard.ThrowIf.Argument.IsNull(model);

			// An absent or blank position means no cabinet rather than a failure, assuming
			// ToolArgs.Optional maps blank to null.
			return ToolArgs.Optional(position) is { } wanted
				? CabinetPositions.Find(model, wanted)
				: null;
		}

		/// <summary>
		/// The installation of a device put in the model: the one <paramref name="given"/> speaks of,
		/// <see cref="AsuDeviceInstallation.Cabinet"/> where <paramref name="cabinet"/> is given
		/// </summary>
		/// <exception cref="ToolFailure">
		/// When <paramref name="given"/> differs from <see cref="AsuDeviceInstallation.Cabinet"/> and
		/// <paramref name="cabinet"/> is given
		/// </exception>
		public static AsuDeviceInstallation? Installation(AsuDeviceInstallation? given, DbAsuCabinet? cabinet) {

			// Without a cabinet, the given installation passes through unchecked, null included.
			if (cabinet is null) return given;

			// Only a missing installation or Cabinet fits a cabinet. Any other kind contradicts
			// the call and fails.
			if (given is not (null or AsuDeviceInstallation.Cabinet))
				throw new ToolFailure(
					"invalid_argument",
					$"A device put into cabinet {cabinet.Position} is installed in it: give installation cabinet or leave it out");

			return AsuDeviceInstallation.Cabinet;
		}

		/// <summary>
		/// The device into <paramref name="cabinet"/>, a device already in the cabinet is left as it
		/// is
		/// </summary>
		/// <exception cref="ToolFailure"> When the model does not take the device into the cabinet </exception>
		public static void Mount(AsuProjectModel model, DbAsuNodeInstance device, DbAsuCabinet cabinet) {

			Guard.ThrowIf.Argument.IsNull(model);
			Guard.ThrowIf.Argument.IsNull(device);
			Guard.ThrowIf.Argument.IsNull(cabinet);

			// Compared by DbId, so a device already mounted in this cabinet is never mounted
			// again.
			if (device.Cabinet?.DbId == cabinet.DbId) return;

			// The mount runs through model.Attempt, and a false result becomes a refused tool
			// failure.
			if (!model.Attempt(() => model.Cabinets.Mount(device, cabinet)))
				throw new ToolFailure(
					"refused",
					$"The project did not take {device.InstanceName} into cabinet {cabinet.Position}; get_project shows where the device stands");
		}

		#endregion
	}
}
