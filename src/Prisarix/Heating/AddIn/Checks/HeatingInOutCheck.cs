/*
 * Turns errors found by HeatingInputOutputMatchmaker into check results, one check per error type.
 * Each subclass passes its error type to the protected constructor. Check builds a fresh
 * matchmaker over the net, keeps only errors of that type, and adds one error entry per matchmaker
 * error. The success count is a total from AllCount minus the number of error entries. Subclasses
 * can override AllCount to choose which systems form that total.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.ChecksLib;
using Prisarix.Heating.AddIn.Localization;
using Prisarix.Heating.Nets.Calc;
using Prisarix.Platform.Localization;

namespace Prisarix.Heating.AddIn.Checks;

public class HeatingInOutCheck : CaeBaseCheck
{
	private readonly HeatingInputOutputMatchmaker.MatchmakerError.MatchmakerErrorType _errorType;

	/// <summary>
	/// The constructor is protected, so only the sealed subclasses below decide which error type a
	/// check reports.
	/// </summary>
	protected HeatingInOutCheck(IAcadNet net, HeatingInputOutputMatchmaker.MatchmakerError.MatchmakerErrorType errorType) : base(net)
	{
		_errorType = errorType;
	}

	/// <inheritdoc cref="CaeBaseCheck.Check"/>
	protected override void Check()
	{
		// A new matchmaker is built on every Check call, so its results always reflect the net as
		// it is at that moment.
		var maker = new HeatingInputOutputMatchmaker(AcadNet);
		foreach (var error in maker.Errors.Where(er => er.ErrorType == _errorType))
		{
			Guard.ThrowIf.Variable.IsNull(error, nameof(error));
			var checkError = new CaeCheckErrorObj(error.Message);
			// Every object the matchmaker blames is attached to the same error entry, so one error
			// can highlight several objects.
			error.ErrorObjects.ForEach(errObj => checkError.AddErrorObj(errObj));
			ErrorList.Add(checkError);
		}

		// The error count is the number of error entries, not the number of objects attached to
		// them.
		CountErrorObject = ErrorList.Count;
		// For example, with 5 inputs and 2 errors the success count is 3. With 1 input and 3
		// errors it would be -2, which the next step raises to 0.
		CountSuccObject = AllCount(maker) - CountErrorObject;
		if (CountSuccObject < 0)
		{
			CountSuccObject = 0;
		}
	}

	/// <summary>
	/// The default total is the number of system inputs. The temperature check relies on this
	/// default because it does not override it.
	/// </summary>
	protected virtual int AllCount(HeatingInputOutputMatchmaker maker)
	{
		return maker.SystemInCount;
	}
}

public sealed class HeatingInOutNameCheck : HeatingInOutCheck
{
	public HeatingInOutNameCheck(IAcadNet net) : base(net, HeatingInputOutputMatchmaker.MatchmakerError.MatchmakerErrorType.NameDuplication)
	{
		Text = HtAddinLocalizationDictionary.НаименованиеСистемы.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаДублированияИмениСистемы.GetLocalizedString();
	}

	protected override int AllCount(HeatingInputOutputMatchmaker maker)
	{
		// Name duplication is judged against every system, not only against inputs.
		return maker.SystemCount;
	}
}

public sealed class HeatingInOutNoOutputCheck : HeatingInOutCheck
{
	public HeatingInOutNoOutputCheck(IAcadNet net) : base(net, HeatingInputOutputMatchmaker.MatchmakerError.MatchmakerErrorType.InputWithoutOut)
	{
		Text = HtAddinLocalizationDictionary.НаличиеВыходаДляВвода.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаНаличияВыходаДляВвода.GetLocalizedString();
	}

	protected override int AllCount(HeatingInputOutputMatchmaker maker)
	{
		// For example, 3 inputs and 2 outputs give a total of 5.
		return maker.SystemInCount + maker.SystemOutCount;
	}
}

public sealed class HeatingInOutTemperatureCheck : HeatingInOutCheck
{
	public HeatingInOutTemperatureCheck(IAcadNet net) : base(net, HeatingInputOutputMatchmaker.MatchmakerError.MatchmakerErrorType.TemperatureSettings)
	{
		Text = HtAddinLocalizationDictionary.Температура.GetLocalizedString();
		NameOfCheck = HtAddinLocalizationDictionary.ПроверкаКорректностиЗаданияТемпературы.GetLocalizedString();
	}
}
