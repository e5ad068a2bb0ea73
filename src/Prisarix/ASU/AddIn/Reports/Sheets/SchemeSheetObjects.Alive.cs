using System.Collections.Generic;
using System.Linq;

using Prisarix.Acad;

namespace Prisarix.ASU.AddIn.Reports.Sheets;

public sealed partial class SchemeSheetObjects
{
    /// <summary>Живые объекты чертежа одного типа, дочитанные в сеть.</summary>
    /// <param name="net">Сеть чертежа; объекты типа дочитываются в неё.</param>
    /// <param name="type">Код типа объектов.</param>
    /// <typeparam name="T">Класс объектов этого типа.</typeparam>
    /// <remarks>
    /// The net is loaded with the objects of <paramref name="type"/> only; the nodes of
    /// <typeparamref name="T"/> the net held before are left out, so loading one net type after
    /// type gives each object once, under its own type. Erased objects are left out.
    /// </remarks>
    private static IEnumerable<T> Alive<T>(IAcadNet net, int type) where T : class, IAcadObject
    {
        Guard.ThrowIf.Argument.IsNull(net);

        var before = new HashSet<T>(net.GetNodes<T>());
        net.Load(typeId => typeId == type);
        return net.GetNodes<T>().Where(node => !before.Contains(node) && node.IsObjectAlive).ToList();
    }
}
