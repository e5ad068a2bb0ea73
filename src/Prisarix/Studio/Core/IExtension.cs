namespace Prisarix.Studio.Core;

public interface IExtension
{ // интерфейс достяпен для встраивания функциональности в процесс запуска Студиона
    void OnConnect(IStudio studio); // окончательная инициализация приложения
    void OnStartUp(IStudio studio); // событие приложение NET загружено

    /// <summary>
    /// Also receives the plug-in whose add-ins changed, alongside the studio.
    /// </summary>
    void OnAddInsUpdate(IStudio studio, IPlugIn plugIn);
    void OnShutDown(IStudio studio); // приложение готово завершить работу
    void OnDisconnect(IStudio studio); // вызывается перед выгрузкой студиона
}
