/*
 * Replaces each DbElStandartBoard record with a new DbElBoard, copying its fields and children. It
 * then records each old-to-new id pair in DbShellBanR3Converter.OldBoardIdCashe. The work runs
 * under a progress shower, between BeginUpdateTypedSources and EndUpdateTypedSources, and removes
 * each old record right after its replacement is saved.
 */
namespace Prisarix.ObjectLib.ESN.Db.DbImpl;

using System;
using System.Collections.Generic;
using Prisarix.ObjectLib.ESN.Db.DbConverters.DbBoardConverter;
using Prisarix.ObjectLib.ESN.Db.ElsEnums;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Forms;
using Prisarix.Utils;
using Prisarix.Data;
using ElsLocalizationDictionary = Prisarix.ObjectLib.ESN.Db.Localization.ElsLocalizationDictionary;

/// <summary>
/// Type. Конвертация БШСНР с 3-ей закладкой
/// </summary>
[Obsolete]
internal sealed class DbStandartBoardShellBanConverter : IDbConverter
{
	public int PriorityLevel => 3;

	public void Convert(IDataTypedSource dataTypedSource)
	{
		// The cache is reset before the empty check, so even an empty source leaves an empty map
		// for this type.
		DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElStandartBoard)] = new Dictionary<int, int>();
		if (dataTypedSource.DataObjects.Count == 0)
		{
			return;
		}

		var boardTable = dataTypedSource.DataSource.DataTypedSources[typeof(DbElBoard)];

		var progress = CwPlatform
						   .ResolveNotNull<IProgressShowerFactory>()
						   .CreateInstance(
							   string.Format(
								   LocalizationManager.Localize(ElsLocalizationDictionary.ConvertStandartBoards),
								   dataTypedSource.Text),
							   dataTypedSource.DataObjects.Count);
		dataTypedSource.DataSource.BeginUpdateTypedSources();

		progress.Start(
			state =>
			{
				state.ProgressHeaderText =
					string.Format(LocalizationManager.Localize(ElsLocalizationDictionary.ConvertStandartBoards),
						dataTypedSource.Text);
				// Loops over a copy because records are removed from the source inside the loop.
				var list = new List<IDataObject>();
				list.AddRange(dataTypedSource.DataObjects);
				var dataObjCount = 0;
				var objListCount = list.Count;
				foreach (var dataObj in list)
				{
					state.ProgressText = dataObj.Text;
					if (dataObj.Object is DbElStandartBoard standartBoard)
					{
						CreateNewBoard(standartBoard, boardTable);
						// чтобы во время конвертации БД открывать сконвертированные данные
						dataTypedSource.RemoveDataObject(dataObj);
						dataObjCount++;
						// With 4 records and 3 converted, this gives 75. Only boards raise the
						// count, but the divisor counts every record.
						state.ProgressValue = (int)((double)dataObjCount / objListCount * 100);
					}
				}
			});

		dataTypedSource.DataSource.EndUpdateTypedSources();
	}

	/// <summary>
	/// Saves the new board before mapping its id. Dictionary.Add throws if the same old DbId
	/// arrives twice.
	/// </summary>
	private void CreateNewBoard(DbElStandartBoard standartBoard, IDataTypedSource boardTable)
	{
		var dataObjStandartBoard = boardTable.AddNewDataObject();
		var newBoard = (dataObjStandartBoard.Object as DbElBoard)!;
		newBoard.DataSource = standartBoard.DataSource;
		SetParams(newBoard, standartBoard);
		foreach (var boardChild in standartBoard.Children)
		{
			newBoard.Children.Add(boardChild);
		}

		dataObjStandartBoard.SaveObject(newBoard);
		DbShellBanR3Converter.OldBoardIdCashe[typeof(DbElStandartBoard)].Add(standartBoard.DbId, newBoard.DbId);
	}

	/// <summary>
	/// Every new board gets the localized standard-board category and the GANGED structure type.
	/// </summary>
	private void SetParams(DbElBoard newBoard, DbElStandartBoard standartBoard)
	{
		newBoard.UserCategory = LocalizationManager.Localize(ElsLocalizationDictionary.StandartBoards);
		newBoard.StructureType = BoardStructureType.GANGED;
		newBoard.DbName = standartBoard.DbName;
		newBoard.DbSeries = standartBoard.DbSeries;
		newBoard.DbDescription = standartBoard.DbDescription;
		newBoard.DbSpecDescription = standartBoard.DbSpecDescription;
		newBoard.DbDocument = standartBoard.DbDocument;
		newBoard.Manufacturer = standartBoard.Manufacturer;
		newBoard.DbCode = standartBoard.DbCode;
		newBoard.DbImageRef = standartBoard.DbImageRef;
		newBoard.DbVoltage = standartBoard.DbVoltage;
		newBoard.DbInom = standartBoard.DbInom;
		newBoard.ShockIkz = standartBoard.ShockIkz;
		newBoard.DbInstType = standartBoard.DbInstType;
		newBoard.CableLeadIn = standartBoard.CableLeadIn;
		newBoard.DbSafeDegree = standartBoard.DbSafeDegree;
		newBoard.DbClimate = standartBoard.DbClimate;
		newBoard.IsExplosionSafe = standartBoard.IsExplosionSafe;
		newBoard.ExplodeLevel = standartBoard.ExplodeLevel;
		newBoard.Mass = standartBoard.Mass;
		SetSizes(newBoard, standartBoard);
	}

	/// <summary>
	/// For INST_FLUSH, a DbHeight of 600 goes to DbFlushedHeight; any other installation type fills
	/// DbHeight instead.
	/// </summary>
	private void SetSizes(DbElBoard newBoard, DbElStandartBoard standartBoard)
	{
		if (standartBoard.DbInstType != InstBoxEnum.INST_FLUSH)
		{
			newBoard.DbHeight = standartBoard.DbHeight;
			newBoard.DbWidth = standartBoard.DbWidth;
			newBoard.DbDepth = standartBoard.DbDepth;
		}
		else
		{
			newBoard.DbFlushedHeight = standartBoard.DbHeight;
			newBoard.DbFlushedWidth = standartBoard.DbWidth;
			newBoard.DbFlushedDepth = standartBoard.DbDepth;
		}
	}
}
