using Prisarix.Acad;
using Prisarix.EBimSerializer.Serialize;
using Prisarix.ValueObjects.Common;
using IEBimProfile = Prisarix.EBimSerializer.Serialize.Profiles.IEBimProfile;

namespace Prisarix.EBimTools.ProfileFactories;

/// <summary>
/// Фабрика профилей.
/// </summary>
/// <typeparam name="TItem"> Тип описания профиля трубы. </typeparam>
/// <typeparam name="TResult"> Результирующий профиль. </typeparam>
public interface IEBimProfileFactory<in TItem, out TResult>
    where TItem : SectionItem
    where TResult : IEBimProfile
{
    /// <summary>
    /// Создать профиль трубы EBim.
    /// </summary>
    /// <param name="sectionItem"> Описание профиля трубы. </param>
    /// <param name="angle"> Угол. </param>
    /// <param name="color"> Цвет. </param>
    public TResult Create(TItem sectionItem, Angle angle, Color color);
}
