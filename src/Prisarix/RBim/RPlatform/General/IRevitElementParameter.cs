/*
 * One parameter value on an element, with a reader and a Set overload for each of element id, int,
 * bool, double and string. StorageType, HasValue and IsReadOnly are exposed for checking before a
 * read or write.
 */
using System;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitElementParameter
    {
        StorageType StorageType { get; }
        string Name { get; }
        bool IsReadOnly { get; }
        bool IsShared { get; }
        IRevitDefinition Definition { get; }
        RevitElementId AsElementId();
        int AsInt();
        bool AsBool();
        double AsDouble();
        string AsString();
        void Set(RevitElementId elementId);
        void Set(int value);
        void Set(double value);
        void Set(string value);
        void Set(bool value);
        Guid Guid { get; }
        bool HasValue { get; }
    }
}
