/*
 * Declares the marking contract: types are registered with a text and a mask, optionally per
 * variant id, and wrapper types are paired with their own types. Objects are then marked,
 * described and their notes refreshed, counters are reset, and settings load and save by project
 * path.
 */
using Prisarix.Acad;
using Prisarix.CAE.Model.Markable;
using System;
using System.Collections.Generic;

namespace Prisarix.CAE.MarkService;

public interface ICaeMarkableService
{
	List<MarkableInfo> MarkList { get; }

	List<MarkableInfoWrp> MarkWrpList { get; }

	void AddMarkableTypeWrp(Type ownType, Type wrpType);

	void AddMarkableType(Type type, object text, string mask);

	/// <summary>
	/// GetInfo and MarkObject have matching overloads that take a variant id too.
	/// </summary>
	void AddMarkableType(Type type, object text, string mask, string variantId);

	void LoadMarkableFields();

	void ResetCounters();

	string GetMarkDescription(ILabeledObject obj);

	void MarkObject(ILabeledObject labeledObject);

	void MarkObject(ILabeledObject labeledObject, string variantId);

	void RefreshNoteOfObject(IAcadObject obj);

	MarkableInfo GetInfo(Type type);

	MarkableInfo GetInfo(Type type, string variantId);

	void MarkObject(ILabeledObject labeledObject, MarkableInfo info);

	void Load(string projectPath);

	void Save(string projectPath);

	void LoadDefaultSettingsToProject(string projectPath);
}
