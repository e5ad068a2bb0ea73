namespace Prisarix.CAE.RoomsAndFloors.RevitRoomImport;

using System;
using RBimExchangerCommon.Interfaces;
using RbimSerializer;
using RbimSerializer.Serializable;
using Guard;
using static Guard.ThrowIf;
using Interfaces;
using Prisarix.Utils;

[Obsolete]
[Component]
public sealed class SerializableModelVersionConverterFrom0To1 : ISerializableModelVersionConverter
{
    /// <summary>
    /// Материал по умолчанию.
    /// </summary>
    /// <remarks>
    /// Если будет необходимо его кэшировать, то учитывать,
    /// что на данный момент он не иммутабельный, т.е.
    /// его свойствами можно будет управлять, что может
    /// привести к неверному поведению.
    /// </remarks>
    private readonly SerializableMaterial _defaultMaterial = new(
        1,
        new SerializableColorData(127, 127, 127, 0));
    
    /// <summary>
    /// The updater uses this number to order the converters and to know the version reached after
    /// Convert.
    /// </summary>
    public int ToVersion()
    {
        return 1;
    }
    
    /// <summary>
    /// Version 1 needs a material list, a material on every graphic and a list of graphic ids on
    /// every element; all three are filled from version 0 data.
    /// </summary>
    public void Convert(SerializableModel model)
    {
        Argument.IsNull(model);

        // Добавление в модель материала по умолчанию.
        model.Materials = [_defaultMaterial];
        
        // Добавление графическим объектам материала.
        foreach (var graphic in model.Graphics)
            graphic.MaterialId = _defaultMaterial.MaterialId;

        // Добавление идентификаторов графических объектов в графические элементы.
        foreach (var level in model.Building.Levels)
            foreach (var graphicElement in level.Elements)
                graphicElement.GraphicIds = [graphicElement.GraphicId];
    }
}
