/*
 * Checks crosses and cabinets in two separate passes, so a cross is never compared with a cabinet.
 * Each item needs a positive ShellIndex. Items placed in rooms of the same building and floor must
 * not share a ShellIndex or a Label. A symmetric bool matrix ensures each pair is compared only
 * once. This check does not increment CountErrorObject, so ErrorCount is set from the size of
 * ErrorList at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.SCS.Localization;
using Prisarix.Platform.Localization;

namespace Prisarix.SCS.CheckModule.Checks;

/// <summary>
/// Проверяем имя и обозначение распределительного узла
/// (существует ли атрибут, есть ли дубликаты)
/// </summary>
/// <seealso cref="ScsBaseCheck" />
internal sealed class CheckShellName20 : ScsBaseCheck
{
	/// <summary>Создает экземпляр класса <see cref="CheckShellName20"/>.</summary>
	public CheckShellName20(IAcadNet net) : base(net)
	{
		Text = ScsCoreLocalizationDictionary.УникальностьНомеровИНазванийШкафовИКроссов.GetLocalizedString();
		NameOfCheck =
			ScsCoreLocalizationDictionary.ПроверкаНаличияУникальногоНомераНаЭтажеИИмениРаспределительногоУзла
				.GetLocalizedString();
	}

	/// <inheritdoc/>
	protected override void Check()
	{
		// ConvertAll with the identity helper only retypes the list as IScsShell so that
		// CheckShellList can handle both kinds of item.
		var crossList = AcadNet.Nodes.OfType<ScsBaseCross>().ToList().ConvertAll(CrossToIScsShell);
		CheckShellList(crossList);

		var shellList = AcadNet.Nodes.OfType<ScsShellDistr>().ToList().ConvertAll(ShellToIScsShell);
		CheckShellList(shellList);

		// Every error entry added by this check's helpers, including index errors and duplicate
		// errors, is included in ErrorCount through this assignment.
		ErrorCount = ErrorList.Count;
	}

	private void CheckShellList(IReadOnlyList<IScsShell> shellList)
	{
		if (shellList.Count == 0)
			return;
		int listCount = shellList.Count;
		// Maps each shell to its row and column in the matrix. Add throws ArgumentException if the
		// same node appears twice in the list.
		var dictionaryIndex = new Dictionary<IScsShell, int>();
		for (int i = 0; i < listCount; i++)
		{
			dictionaryIndex.Add(shellList[i], i);
		}

		// The matrix holds n by n flags, so memory grows with the square of the number of shells,
		// for example 10000 entries for 100 shells.
		var checkedLlist = new bool[listCount, listCount];

		foreach (var shell in shellList)
		{
			// A shell with a bad index is reported and skipped as the first member of a pair. It
			// can still be reached as ckShell from another shell that has a valid index.
			if (HasShellIndexError(shell))
				continue;
			var roomMaster = GetRoomMaster(shell);
			if (roomMaster == null)
				continue;
			foreach (var ckShell in shellList)
			{
				if (ckShell == shell)
					continue;
				// For example, once A and B on the same floor are compared, both cells are set, so
				// the loop for B skips A.
				if (checkedLlist[dictionaryIndex[shell], dictionaryIndex[ckShell]])
					continue;
				var ckRoomMaster = GetRoomMaster(ckShell);
				if (ckRoomMaster == null)
					continue;
				if (!IsFloorAndBuildingSame(roomMaster, ckRoomMaster))
					continue;
				// Pairs are marked only after the floor test. Pairs on different floors are not
				// marked, so they are tested again from the other side but never compared.
				checkedLlist[dictionaryIndex[shell], dictionaryIndex[ckShell]] = true;
				checkedLlist[dictionaryIndex[ckShell], dictionaryIndex[shell]] = true;

				CheckShellNames(shell, ckShell);
			}
		}
	}

	private bool HasShellIndexError(IScsShell shell)
	{
		if (shell.ShellIndex > 0)
			return false;
		var errorObj =
			new CaeCheckErrorObj(string.Format(
				ScsCoreLocalizationDictionary.Поле_номерНаЭтаже_Шкафа__0__ИмеетНедопустимоеЗначение_меньшеЛибоРавенНулю__
					.GetLocalizedString(),
				shell.Label));
		errorObj.AddErrorObj(shell);
		ErrorList.Add(errorObj);
		return true;
	}

	private RoomContour GetRoomMaster(IScsShell shell)
	{
		var areaObject = shell as IAreaObject;
		// A shell that is not an IAreaObject gets null here and is left out of all pair
		// comparisons.
		return shell is not IAreaObject ? null : areaObject.GetContour<RoomContour>();
	}

	private void CheckShellNames(IScsShell firstShell, IScsShell secondShell)
	{
		bool hasNameError = false;
		// The index test and the label test are independent, so a single pair can produce two
		// errors.
		if (firstShell.ShellIndex == secondShell.ShellIndex)
		{
			var errorObj =
				new CaeCheckErrorObj(string.Format(
					ScsCoreLocalizationDictionary.Ошибка_ДублируютсяНомераШкафовНаЭтажеУУстройств__0__И__1__
						.GetLocalizedString(),
					firstShell.Label, secondShell.Label));
			errorObj.AddErrorObj(firstShell);
			errorObj.AddErrorObj(secondShell);

			ErrorList.Add(errorObj);
			hasNameError = true;
		}

		if (firstShell.Label == secondShell.Label)
		{
			var errorObj =
				new CaeCheckErrorObj(string.Format(
					ScsCoreLocalizationDictionary.Ошибка_ДублируютсяОбозначенияШкафов___0__.GetLocalizedString(),
					firstShell.Label));
			errorObj.AddErrorObj(firstShell);
			errorObj.AddErrorObj(secondShell);

			ErrorList.Add(errorObj);
			hasNameError = true;
		}

		if (!hasNameError)
		{
			// Success is counted per clean pair, not per shell. For example, three error-free
			// cabinets on one floor form three pairs and add 6.
			CountSuccObject += 2; //оба шкафа прошли проверку
		}
	}

	private bool IsFloorAndBuildingSame(RoomContour firstRoom, RoomContour secondRoom)
	{
		// Both the building and the floor must match for a pair to be compared.
		return firstRoom.BuildingIndex == secondRoom.BuildingIndex && firstRoom.RoomFloor == secondRoom.RoomFloor;
	}

	private IScsShell CrossToIScsShell(ScsBaseCross cross)
	{
		return cross;
	}

	private IScsShell ShellToIScsShell(ScsShellDistr shell)
	{
		return shell;
	}
}
