/*
 * Instance of an extensible-storage schema, created by IRevitSchema.CreateEntity and attached with
 * IRevitElement.SetEntity. Fields are addressed only by string name. Position and rotation have
 * their own accessors, with rotation as a plain double.
 */
using Prisarix.Geometry.Objects;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitEntity
    {
        void Set<T>(string fieldName, T value);
        T Get<T>(string fieldName);
        void Set<T>(string fieldName, T value, RevitDisplayUnitType displayUnitType);
        T Get<T>(string fieldName, RevitDisplayUnitType displayUnitType);

        Position3D GetPosition(string fieldName);
        void SetPosition(string fieldName, Position3D position);
        bool IsValid { get; }
        double GetRotation(string fieldName);

        void SetRotation(string fieldName, double angle);
    }
}
