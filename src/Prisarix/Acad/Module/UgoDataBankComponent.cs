/*
 * Keeps a table of registered element types keyed by name, filled through the explicit
 * IUgoTypeTable members. Lookups by type, id, name or localized text are answered from this table.
 * A separate list holds type ids excluded from the base. Most lookups scan all entries and take
 * the first match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using JetBrains.Annotations;

namespace Prisarix.Acad.Module;

[Component]
[UsedImplicitly]
public sealed class UgoDataBankComponent :
	IUgoDataBankComponent,
	IUgoTypeTable
{
	private readonly Dictionary<string, UgoTypeInfo> _typeTable = new();
	private readonly List<int> _excludeUgoBaseTypeIds = new();

	public bool IsShowInEditor(Type type)
	{
		// Only AcadNode subclasses can be shown; a subclass that is not registered gives false
		// through FirstOrDefault.
		if (type == null)
			return false;
		if (!type.IsSubclassOf(typeof(AcadNode)))
			return false;

		return _typeTable.Values
			.Where(typeInfo => typeInfo.Type == type)
			.Select(typeInfo => typeInfo.TypeAttr.IsVisibleInUgoEditor)
			.FirstOrDefault();
	}

	/// <summary>
	/// Returns the table key, which need not equal type.Name, or null when the type is not
	/// registered.
	/// </summary>
	public string GetTypeName(Type type) =>
		_typeTable
			.Where(t => t.Value.Type == type)
			.Select(t => t.Key)
			.FirstOrDefault();

	public string GetUgoText(int ugoElemTypeId) =>
		_typeTable
			.Where(typeName => typeName.Value.TypeAttr.Id == ugoElemTypeId)
			.Select(typeName => LocalizationManager.Localize(typeName.Value.TypeAttr.Text))
			.FirstOrDefault();

	public string GetUgoText(Type type) =>
		_typeTable
			.Select(typeName => typeName.Value)
			.Where(typeInfo => typeInfo.Type == type)
			.Select(typeInfo => LocalizationManager.Localize(typeInfo.TypeAttr.Text))
			.FirstOrDefault();

	/// <summary>
	/// Compares against the localized text, so the result depends on the current language; -1 means
	/// no AcadNode subclass has that text.
	/// </summary>
	public int GetTypeIdByText(string textName)
	{
		foreach (KeyValuePair<string, UgoTypeInfo> pair in _typeTable)
		{
			UgoTypeInfo typeInfo = pair.Value;
			string ugoText = LocalizationManager.Localize(typeInfo.TypeAttr.Text);
			if (ugoText == textName && typeInfo.Type.IsSubclassOf(typeof(AcadNode)))
				return typeInfo.TypeAttr.Id;
		}

		return -1;
	}

	/// <summary>
	/// Keeps the ids unique, so adding the same id twice has no effect.
	/// </summary>
	public void AddTypeToExludeTypeNameFromUgoBase(int typeId)
	{
		if (_excludeUgoBaseTypeIds.Contains(typeId))
			return;
		_excludeUgoBaseTypeIds.Add(typeId);
	}

	public bool IsExcludeTypeNameFromUgoBase(int typeId) => _excludeUgoBaseTypeIds.Contains(typeId);

	/// <summary>
	/// Looks up by the short CLR name, so it finds only entries whose key equals that name.
	/// </summary>
	public UgoTypeInfo GetUgoTypeInfo(Type type) => GetUgoTypeByName(type.Name);

	public bool GetUgoIsShowPropPage(Type type)
	{
		foreach (KeyValuePair<string, UgoTypeInfo> pair in _typeTable)
		{
			UgoTypeInfo typeInfo = pair.Value;

			if (typeInfo.Type == type)
				return typeInfo.TypeAttr.IsShowInPropPage;
		}

		// Types that are not registered default to showing the property page.
		return true;
	}

	/// <summary>
	/// An unknown name gives the default UgoTypeInfo value instead of throwing.
	/// </summary>
	public UgoTypeInfo GetUgoTypeByName(string typeName) =>
		_typeTable.GetValueOrDefault(typeName);

	/// <summary>
	/// Dictionary.Add throws on a duplicate name, so each name can be registered only once.
	/// </summary>
	void IUgoTypeTable.Add(string attrName, UgoTypeInfo typeInfo) => _typeTable.Add(attrName, typeInfo);

	bool IUgoTypeTable.TryGetValue(string attrName, out UgoTypeInfo typeInfo) => _typeTable.TryGetValue(attrName, out typeInfo);
}
