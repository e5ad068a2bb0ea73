/*
 * Declares the vertical cleanout fixture, hidden from the UGO editor, with UGO id 6534.
 * VerticalCleanoutConverter assigns this id to cleanout vertical pipe fixtures of other types.
 */
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Piping.Common.Equipment;
using Prisarix.Piping.Common.Localization;

namespace Prisarix.Piping.Common.Fixture;

/// <summary> Ревизия вертикальная </summary>
[UgoType(6534, Text = PipingCommonLocalizationDictionary.ВертикальнаяРевизия, Version = Version, IsVisibleInUgoEditor = false)]
public sealed class VerticalCleanout : TbVerticalPipeFixture
{
    public const int Version = 16;

    #region Constructors

    public VerticalCleanout([NotNull] IAcadNet net) : base(net)
    {
    }

    #endregion
}
