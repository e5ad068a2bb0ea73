using System.Collections.Generic;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

/// <summary>
/// Копия, под которой займёт место запись-оригинал: под <see cref="Mark">образцом</see>
/// со <see cref="Number">своим номером</see> — или, если образца нет, с новым
/// <paramref name="Designation">обозначением</paramref>.
/// </summary>
internal readonly record struct NumberedCopy(string Designation, NumberedMark? Mark, int Number)
{
    /// <summary>
    /// Копия, под которой <paramref name="original">запись-оригинал</paramref> встанет; её обозначение
    /// с тех пор занято. <paramref name="mark">Образец</paramref> — марка, по которой копию нумеруют,
    /// если оригинал помечен по маске; иначе обозначение берётся как у оригинала со счётчиком.
    /// </summary>
    public static NumberedCopy Of(IMarkedRow original, NumberedMark? mark, ICollection<string> taken)
    {
        Guard.ThrowIf.Argument.IsNull(original);
        Guard.ThrowIf.Argument.IsNull(taken);

        NumberedCopy copy;
        // Numbering by mark applies only when a mark is given and the original is marked by mask;
        // otherwise the designation is the original's with a counter and the number stays 0.
        if (mark is not null && StoredMarks.IsByMask(original))
        {
            var number = mark.Next(taken);
            copy = new(Designation: mark.Of(number), Mark: mark, Number: number);
        }
        else
            copy = new(Designation: NumberedNames.NextLike(original.Designation, taken), Mark: null, Number: 0);

        // Added right away so the next copy in the same batch gets a different designation.
        taken.Add(copy.Designation);

        return copy;
    }

    /// <summary>
    /// Проставляет копии то, что от номера зависит: образец, номер, обозначение.
    /// </summary>
    public void ApplyTo(IMarkedRow row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // With a mark, the mark and number are stored and the designation follows from them;
        // without one, only the designation is written.
        if (Mark is { } mark)
            StoredMarks.Assign(row, mark, Number);
        else
            row.Designation = Designation;
    }
}
