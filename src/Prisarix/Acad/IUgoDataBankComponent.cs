/*
 * Looks up Ugo type information and texts by type, name or numeric id. It answers whether a type
 * is shown in the editor or on a property page. It adds and checks the type ids whose names are
 * excluded from the Ugo base.
 */
using System;

namespace Prisarix.Acad;

/// <summary>
/// UGO type information holder.
/// </summary>
public interface IUgoDataBankComponent
{
    UgoTypeInfo GetUgoTypeByName(string typeName);
    string GetTypeName(Type type);
    int GetTypeIdByText(string textName);
    void AddTypeToExludeTypeNameFromUgoBase(int typeId);

    bool GetUgoIsShowPropPage(Type type);

    UgoTypeInfo GetUgoTypeInfo(Type type);

    string GetUgoText(Type type);

    string GetUgoText(int ugoElemTypeId);

    bool IsShowInEditor(Type type);

    bool IsExcludeTypeNameFromUgoBase(int typeId);
}
