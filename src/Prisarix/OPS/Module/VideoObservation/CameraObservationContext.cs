namespace Prisarix.OPS.Module.VideoObservation {
    /// <summary> Контекст расчета видеонаблюдения. </summary>
    /// <param name="AlphaLowerDeg"> Нижняя граница видимости камеры в градусах. </param>
    /// <param name="AlphaUpperDeg"> Верхняя граница видимости камеры в градусах. </param>
    /// <param name="AlphaHorizontalDeg"> Используемое горизонтальное поле зрения в градусах. </param>
    /// <param name="NearestInM"> Расстояние до ближней границы в метрах. </param>
    /// <param name="FarthestInM"> Расстояние до дальней границы в метрах. </param>
    /// <param name="WidthInM"> Ширина обзора в метрах. </param>
    public readonly record struct CameraObservationContext(double AlphaLowerDeg, double AlphaUpperDeg, double AlphaHorizontalDeg, double NearestInM, double FarthestInM, double WidthInM);
}
