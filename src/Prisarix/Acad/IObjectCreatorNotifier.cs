/*
 * Pairs each creation event with an Invoke method that raises it. Creators use these to announce
 * new data, shown nodes, batches of objects, text elements and Ugo wrappers to subscribers.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad.Events;

namespace Prisarix.Acad;

public interface IObjectCreatorNotifier
{
    event EventHandler<ObjectArg> DoObjectCreated;
    void InvokeDoObjectCreated(IAcadData newData);

    event EventHandler<ObjectArg> ShowObjectCreated;
    void InvokeShowObjectCreated(List<IAcadNode> newObjects);

    event EventHandler<MultipleObjectsArgs> ObjectsCreated;
    /// <summary>
    /// When the caller omits the creation mode, ObjectCreationMode.Default is passed.
    /// </summary>
    void InvokeObjectsCreated(IReadOnlyList<IAcadObject> newObjects, ObjectCreationMode creationMode = ObjectCreationMode.Default);
    
    event EventHandler<ObjectArg> TextObjectCreated;
    void InvokeTextObjectCreated(ITextElement text);

    event EventHandler<ObjectArg> UgoCreated;
    void InvokeUgoCreated(IWsWoWrapper wo);
}
