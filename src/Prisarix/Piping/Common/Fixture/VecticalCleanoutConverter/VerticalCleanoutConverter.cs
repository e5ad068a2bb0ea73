using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.Fixture.VecticalCleanoutConverter;

/// <summary> Конвертор для замены ворд типов </summary>
[Component]
public sealed class VerticalCleanoutConverter : IVerticalCleanoutConverter
{
    #region Поля

    /// <summary>
    /// Changes the stored type of a drawing object by its id.
    /// </summary>
    private readonly IWoObjectFactory _woObjectFactory;
    /// <summary>
    /// Makes fresh nets; one is used for scanning and a new one to reopen each converted object.
    /// </summary>
    private readonly IAcadNetFactory _netFactory;

    #endregion

    #region Конструкторы

    /// <summary> Конвертор для замены ворд типов </summary>
    public VerticalCleanoutConverter(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
    {
        // Both dependencies are checked before any field is assigned, so a half-built converter
        // cannot exist.
        ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));

        _woObjectFactory = woObjectFactory;
        _netFactory = netFactory;
    }

    #endregion

    #region Открытые методы

    /// <summary>
    /// Any vertical fixture of cleanout kind that is not yet a VerticalCleanout is switched to type
    /// 6534 and its fields are carried over.
    /// </summary>
    public void Convert()
    {
        IAcadNet net = _netFactory.NewNet();
        net.Load();

        foreach (TbVerticalPipeFixture fixture in net.Nodes.OfType<TbVerticalPipeFixture>())
        {
            if (fixture.FixtureType == TbFixtureType.Cleanout
                && fixture is not VerticalCleanout)
            {
                // The type change comes first, so the object reopened next is read as the new
                // class.
                _woObjectFactory.ChangeDoType(fixture.AcId, 6534);
                // A new net is needed because the loaded one still holds the old-typed instance;
                // the result may be null, hence the guarded field move and save.
                IAcadObject cvf = _netFactory.NewNet().OpenObject(fixture.AcId);
                if (cvf == null)
                    continue;
                // Field values come from the old in-memory fixture, since the reopened object has
                // no prior state of the new type.
                MoveFieldsToAcadObject.Do(fixture, cvf);
                cvf.SaveMe();
            }
        }
    }

    #endregion
}
