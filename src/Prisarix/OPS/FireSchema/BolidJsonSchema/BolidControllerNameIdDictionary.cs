/*
 * Translates a controller's database name into the numeric type id used by the JSON import, and
 * sorts names by which connector groups their schematic has. The ids live in one static dictionary
 * that is filled once and only read afterwards; GetIdByName returns -1 for any name that is not
 * present. The two classifiers compare the name against fixed literals and never consult the
 * dictionary, so a name can be classified without having an id.
 */
using System.Collections.Generic;

namespace Prisarix.OPS.FireSchema.BolidJsonSchema;

/// <summary>
/// Maps controller database names to the numeric type ids used in the JSON import. Keys must match
/// the database names exactly, including case and spacing.
/// </summary>
public static class BolidControllerNameIdDictionary
{
    /// <summary>
    /// Uses the default string comparer, so matching is ordinal and case-sensitive: "С2000-кдл"
    /// does not find the entry for "С2000-КДЛ".
    /// </summary>
    private static readonly Dictionary<string, int> NameIdDictionary;

    /// <summary>
    /// Runs once, before the first call into the class; a repeated key in the initializer would
    /// throw here and leave the type unusable.
    /// </summary>
    static BolidControllerNameIdDictionary()
    {
        // Ids are not contiguous, and "Рупор " is stored with its trailing space, so "Рупор" alone
        // yields -1.
        NameIdDictionary = new Dictionary<string, int>
                           {
                               {"Сигнал-20П", 2},
                               {"С2000-СП1", 3},
                               {"С2000-4", 4},
                               {"С2000-К", 7},
                               {"С2000-КДЛ", 8},
                               {"С2000-БИ", 10},
                               {"Сигнал-20 сер. 02", 11},
                               {"С2000-АСПТ", 14},
                               {"С2000-КПБ", 15},
                               {"Рупор ", 20},
                               {"Рупор-Диспетчер исп. 01", 21},
                               {"С2000-ПТ", 22},
                               {"Поток-3Н", 25},
                               {"Сигнал-20М", 26},
                               {"С2000-БИ исп. 01", 28},
                               {"Рупор исп. 01", 30},
                               {"C2000-Adem", 31},
                               { "РИП-12 исп. 50/51", 33 },
                               {"Сигнал-10", 34},              
                               {"С2000-ПП", 36},
                               { "РИП-12 исп. 54", 38 },
                               { "РИП-24 исп. 50/51", 39 },
                               { "С2000-КДЛ-С", 40 },
                               { "С2000-КДЛ-2И", 41 },
                               { "C2000-PGE", 43 },
                               { "C2000-БКИ", 44 },
                               { "Поток-БКИ", 45 },
                               { "Рупор-200", 46 },
                               { "МИП-12", 48 },
                               { "МИП-24", 49 },
                               { "МИП-24 исп.03 (24В, 3А)", 50 },
                               { "РИП-48 исп. 01", 53 },
                               { "РИП-12 исп. 56", 54 },
                               { "РИП-24 исп. 56", 55 },
                               { "Рупор исп. 02", 59 },
                               { "Рупор исп. 03", 66 },
                               { "Рупор-300", 67 },
                               { "С2000-КПБ-С", 68 },
                               { "C2000-PGE исп. 01", 76 },
                               { "ПКВ-РИП-12 исп. 56", 79 },
                               { "ПКВ-РИП-24 исп. 56", 80 },
                               { "С2000-КДЛ-2И исп. 01", 81 },
                               { "ШКП-RS", 82 },
                           };
    }
    
    /// <summary>
    /// Возвращает идентификатор для контроллера
    /// </summary>
    public static int GetIdByName(string name)
    {
        // Unknown names give -1 instead of throwing, so callers must handle that value.
        if (NameIdDictionary.TryGetValue(name, out var id))
        {
            // For example, "С2000-КДЛ" returns 8 and "МИП-24" returns 49.
            return id;
        }
        // A null name does not reach this line, because TryGetValue throws on a null key.
        return -1;
    }

    /// <summary>
    /// Проверяет, что в схеме есть разъемы для подключения контроллеров входов и выходов
    /// </summary>
    public static bool IsInputOutputSchemeController(string dbName)
    {
        // Only these three loop-controller names return false; every other name, including unknown
        // ones and "Сигнал-10", returns true.
        if (dbName == "С2000-КДЛ"
            || dbName == "С2000-КДЛ-2И"
            || dbName == "С2000-КДЛ-2И исп. 01")
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Проверяет, что в схеме есть разъемы для аппаратной части шлейфа
    /// </summary>
    public static bool IsAddressSchemeController(string dbName)
    {
        // "Сигнал-10" is the only name that is true both here and in
        // IsInputOutputSchemeController, so its schematic gets both connector groups.
        if (dbName == "С2000-КДЛ"
            || dbName == "С2000-КДЛ-2И"
            || dbName == "С2000-КДЛ-2И исп. 01"
            || dbName == "Сигнал-10")
        {
            return true;
        }
        // Unknown names, including any missing from the id dictionary, get no loop-hardware
        // connectors.
        return false;
    }
}
