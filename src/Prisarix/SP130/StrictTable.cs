/*
 * Exact-match lookup table: GetValue finds the argument's position in Args and returns the value
 * at that index. An absent argument throws a localized not-found exception instead of falling back
 * to interpolation or a nearest match.
 */
using System;
using Prisarix.CAE.Model.TableService;
using Prisarix.Platform.Localization;
using Prisarix.ObjectLib.SP130.Localization;

namespace Prisarix.SP130;

public abstract class StrictTable<A, V, R> : ArgValTable<A, V, R>
    where R : ArgValRecord<A, V>, new()
{
    public override V GetValue(A argument)
    {
        // If an argument occurs more than once, the first matching index decides the value.
        var index = Args.IndexOf(argument);
        if (index < 0)
        {
            throw new Exception(LocalizationManagerExtension.GetLocalizedString<Sp130LocalizationDictionary>(Sp130LocalizationDictionary.ЗначениеНеНайдено));
        }

        return Values[index];
    }
}
