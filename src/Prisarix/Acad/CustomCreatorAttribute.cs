using Prisarix.Acad.Module;
using System;

namespace Prisarix.Acad;

/// <summary> Аттрибут с креатором. </summary>
public sealed class CustomCreatorAttribute : Attribute
{
    /// <summary> Конструктор. </summary>
    /// <param name="creatorType">Тип обработчика.</param>
    public CustomCreatorAttribute(Type creatorType)
    {
        // A creator type that does not implement ICustomUgoCreator fails when the attribute is
        // built. Passing null throws from IsAssignableFrom.
        if (!typeof(ICustomUgoCreator).IsAssignableFrom(creatorType))
        {
            throw new Exception("ICustomUgoCreator must be assignable from creator type");
        }

        CreatorType = creatorType;
    }

    /// <summary> Тип кастомного обработчика  </summary>
    public Type CreatorType { get; private set; }
}
