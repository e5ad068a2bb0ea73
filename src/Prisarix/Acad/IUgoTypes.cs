/*
 * Registers Types under int ids and maps between them both ways. It also gives names by id, checks
 * whether an id is known, and lists the ids assignable to an area type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Acad;

public interface IUgoTypes
{
    IEnumerable GetTypes();
    IEnumerable GetTypeIds();
    void AddType(int id, Type type);

    Type GetTypeById(int id);
    int GetTypeId(Type type);
    int TryGetTypeId(Type type);

    string GetTypeName(int typeId);

    bool ContainsTypeId(int ugoElemTypeId);
    IReadOnlyList<int> GetAssignableTypeIds(Type areaType);
}
