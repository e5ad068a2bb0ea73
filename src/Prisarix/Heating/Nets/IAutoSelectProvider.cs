namespace Prisarix.Heating.Nets;

/// <summary> Описывает провайдер автоматического выбора. </summary>
public interface IAutoSelectProvider
{
    /// <summary> Параметр, определяющий включено ли автоматическое выбор. </summary>
    bool AutoSelect { get; }
}
