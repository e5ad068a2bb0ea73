/*
 * Gathers model errors in one list. Each UGO id is checked at most once, and a UgoDataError is
 * recorded when the node's UGO data cannot be read. A NullChildError is recorded for any
 * IAcadObject passed in. GetErrors filters the list by error type.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Platform.Localization;
using static Prisarix.Acad.Localization.CadToolwareLocalizationDictionary;
namespace Prisarix.Acad.Net;

/// <summary>
/// Interface for accessing model errors
/// </summary>
internal sealed class ModelErrors : IModelErrors
{
	private readonly List<AcadNetError> _acadNetErrors = new List<AcadNetError>();
	/// <summary>
	/// Marks UGO ids as seen before their check runs, so a repeat call for the same id returns
	/// early even if it passes a different node.
	/// </summary>
	private readonly HashSet<ObjectId> _checkedUgoData = new HashSet<ObjectId>();

	#region Implementation of IModelErrors

	public void CheckUgo(ObjectId ugoId, IAcadNode woObject)
	{
		if (_checkedUgoData.Contains(ugoId))
		{
			return;
		}

		_checkedUgoData.Add(ugoId);

		// Only the result code matters here; the UGO data returned through the out parameter is
		// discarded.
		if (woObject.GetUgoData(out _) != ErrCode.Success)
		{
			var message = string.Format(НетДанныхУго.GetLocalizedString(), woObject.TitleName);
			_acadNetErrors.Add(new UgoDataError(message, woObject));
		}
	}

	public void AddNullChildError(object obj)
	{
		// An argument that is not an IAcadObject, null included, is ignored without recording any
		// error.
		if (obj is not IAcadObject acadObject)
		{
			return;
		}

		var message = string.Format(ОбъектРазрушен__0_.GetLocalizedString(), acadObject.TitleName);
		_acadNetErrors.Add(new NullChildError(message, acadObject));
	}

	/// <summary>
	/// Flag for the presence of network errors
	/// </summary>
	public bool HasErrors => _acadNetErrors.Any();

	/// <summary>
	/// Getting errors of a specific type
	/// </summary>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	public List<T> GetErrors<T>() where T : AcadNetError
	{
		// OfType also matches subclasses of T, and each call returns a new list.
		return _acadNetErrors.OfType<T>().ToList();
	}

	#endregion
}
