using System.Collections.Immutable;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Холст обзора с подсветкой объектов.</summary>
    public interface ISceneSurface : ISceneCamera
    {
        /// <summary>Подсветить объекты сцены.</summary>
        void Highlight(ImmutableArray<int> entities);
    }
}
