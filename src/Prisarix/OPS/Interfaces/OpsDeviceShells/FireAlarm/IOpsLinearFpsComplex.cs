/*
 * Declares a linear fire detection complex listed in both the specification and note tables. It
 * joins room, port, complex-annunciator, letter-code and labelling contracts. Most members are
 * read-only strings exposed as marks or note fields. Only Label and Stage can be set through it.
 */
using Prisarix.Acad;
using Prisarix.Acad.Localization;
using Prisarix.CAE;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Module.BuildingModel.RoomServices;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.IFaces;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.OPS.Localization;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;
using Prisarix.Kit.Doc_Core.NoreCore;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.LinearFps,
				Category = ObjectLibOpsLocalizationDictionary.FireAlarmCategory)]
	[NoteTable(Text = ObjectLibOpsLocalizationDictionary.LibFireAlarm_LinearFpsComplexNoteText)]
	[OldNoteType("OpsLinearFpsComplex")]
	public interface IOpsLinearFpsComplex :
		IRoomSlave,
		IPortSlave,
		IPortMasterSlave,
		ISpecRootComlex,
		IMultiLetterCodeProvider,
		IBuildingInfoMark,
		IComplexAnnuciator,
		ILabeledObject
	{
		[Markable(ObjectLibOpsLocalizationDictionary.MarkControlDevice)]
		string MarkControlDevice { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.MarkControllerDevice)]
		string MarkControllerDevice { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainNumber)]
		string MarkSlaveTrainNumber { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.MarkSlaveTrainLabel)]
		string MarkSlaveTrainLabel { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.MarkTrainNumber)]
		string MarkTrainNumber { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.AddressTrainNumber)]
		string AddressTrainNumber { get; }

		/// <summary>
		/// MountingHeightStr and MountHeight are both note fields: one is text and the other a
		/// number.
		/// </summary>
		[NoteField(Text = ObjectLibOpsLocalizationDictionary.MountingHeightStrText)]
		string MountingHeightStr { get; }

		[NoteField(Text = CadToolwareLocalizationDictionary.MountHeightText)]
		double MountHeight { get; }

		[Markable(ObjectLibOpsLocalizationDictionary.MarkControlDeviceMarkControllerDevice)]
		string MarkControlDeviceMarkControllerDevice { get; }

		/// <summary>
		/// Label has both a note field and a Property attribute, so the same value is listed in
		/// notes and appears under the name category.
		/// </summary>
		[NoteField(Text = WireCommonLocalizationDictionary.LabelText)]
		[Property(Category = PlatformLocalizationDictionary.NameCategory,
				   Text = PlatformLocalizationDictionary.NamePropertyText)]
		string Label { get; set; }

		/// <summary>
		/// This is read-only here, unlike IOpsFireSensor.FireZoneName, which has a setter. Both use
		/// the FpsZoneName mark key.
		/// </summary>
		[Markable(ObjectLibOpsLocalizationDictionary.FpsZoneName)]
		string FireZoneName { get; }

		int Stage { get; set; }
	}
}
