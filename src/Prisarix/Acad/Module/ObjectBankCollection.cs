/*
 * Gathers the global ids of objects whose type is assignable to a requested type, either across
 * the whole bank or for one paper. Both public overloads use one routine. It can reload the bank
 * first, then queries once per assignable type id and joins the results.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
internal sealed class ObjectBankCollection :
	IObjectBankCollection
{
	private readonly IWoBankCollection _bankCollection;
	private readonly IUgoTypes _ugoTypes;

	public ObjectBankCollection(IUgoTypes ugoTypes, IWoBankCollection bankCollection)
	{
		Guard.ThrowIf.Argument.IsNull(bankCollection, nameof(bankCollection));
		Guard.ThrowIf.Argument.IsNull(ugoTypes, nameof(ugoTypes));

		_ugoTypes = ugoTypes;
		_bankCollection = bankCollection;
	}

	public IReadOnlyList<GlobalId> GetObjects(Type type, bool doBankLoading = true) =>
		GetObjectsInternal(type, null, doBankLoading);

	public IReadOnlyList<GlobalId> GetObjects(Type type, int paperId, bool doBankLoading = true) =>
		GetObjectsInternal(type, paperId, doBankLoading);

	private IReadOnlyList<GlobalId> GetObjectsInternal(Type type, int? paperId, bool doBankLoading)
	{
		// Loading is on by default; passing false reads the bank as it is already loaded.
		if (doBankLoading)
			_bankCollection.LoadBank();

		var result = new List<GlobalId>();
		foreach (int typeId in _ugoTypes.GetAssignableTypeIds(type))
		{
			GlobalId[] var;
			// A null paper id selects the whole bank; any value, including 0, selects that paper's
			// collection.
			if (paperId is null)
				_bankCollection.GetBankColl(out var, typeId);
			else
				_bankCollection.GetPaperColl(out var, typeId, paperId.Value);

			// A type id with no collection gives null and is skipped, so the result may be empty
			// but is never null.
			if (var != null)
				result.AddRange(var);
		}

		return result;
	}
}
