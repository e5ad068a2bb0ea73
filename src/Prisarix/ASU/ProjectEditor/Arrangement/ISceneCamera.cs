using System.Windows;

namespace Prisarix.ASU.ProjectEditor.Arrangement
{
    /// <summary>Холст обзора с камерой.</summary>
    public interface ISceneCamera
    {
        /// <summary>Элемент, на котором показана сцена.</summary>
        FrameworkElement Surface { get; }

        /// <summary>Угол обзора камеры, градусов.</summary>
        double FieldOfView { get; }

        /// <summary>Положение камеры.</summary>
        SceneView View { get; set; }

        /// <summary>Забирает ли холст щелчок в этой точке.</summary>
        bool TakesClickAt(Point at);
    }
}
