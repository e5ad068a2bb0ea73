using System;
using Prisarix.Acad;
using Prisarix.Acad.Objects.DefaultDataSetter;
using Prisarix.CAE.Db;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.Canals;

/// <summary>
/// Gives every new ScsFitting the default layer that is resolved by the "ScsFitting" table name.
/// </summary>
[Component]
internal sealed class ScsFittingDefaultLayerSetter : IDefaultDataSetterT<ScsFitting>
{
    private readonly IObjectDefaultLayerSetter _defaultLayerSetter;

    /// <summary>
    /// Инициализирует экземпляр класса
    /// <see cref="ScsFittingDefaultLayerSetter" />
    /// </summary>
    /// <param name="defaultLayerSetter">Установщик слоя по умолчанию по указанному имени таблицы базы данных</param>
    /// <exception cref="ArgumentNullException"><paramref name="defaultLayerSetter" /> is <see langword="null" />(<see langword="Nothing" />
    /// in Visual Basic).</exception>
    public ScsFittingDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
    {
        Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, nameof(defaultLayerSetter));
        _defaultLayerSetter = defaultLayerSetter;
    }

    public void SetupObject(ScsFitting objToSetup)
    {
        // The "ScsFitting" string is the database table name used to look up the default layer.
        _defaultLayerSetter.SetDefaultLayer(objToSetup, "ScsFitting");
    }
}
