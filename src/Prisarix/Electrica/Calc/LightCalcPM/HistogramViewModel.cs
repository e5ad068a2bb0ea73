/*
 * Builds the histogram image on a background task and exposes it to WPF bindings through
 * property-change notifications. Update wraps ImageBuilder.CreateImageSource in a task and records
 * the task in a locked set, so IsLoading reports true while any build is pending. When the task
 * completes, the result is stored in Image and the task is removed from the set. SetData must be
 * called before Update, because Update throws while no builder exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using Prisarix.ObjectLib.ESN.LumRoomData;

namespace Prisarix.Electrica.Calc.LightCalcPM;

/// <summary>
/// ViewModel для гистограммы
/// </summary>
public sealed class HistogramViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Pending build tasks, guarded by a lock because tasks are added by the caller of Update and
    /// removed in the continuation.
    /// </summary>
    private readonly HashSet<Task<ImageSource?>> _tasks = new();

    private ImageBuilder? _imageBuilder;

    /// <summary>
    /// Признак ожидания завершения выполнения фоновой задачи
    /// </summary>
    public bool IsLoading
    {
        get
        {
            lock (_tasks)
            {
                return _tasks.Any();
            }
        }
    }

    /// <summary>
    /// Изображение для гистограммы
    /// </summary>
    public ImageSource? Image { get; private set; }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Установить данные для построения
    /// </summary>
    /// <param name="data">Исходные данные расчёта</param>
    /// <param name="legendColorService">Сервис управления цветовой легендой</param>
    public void SetData(LpmInputData data, ILegendColorService legendColorService)
    {
        _imageBuilder = new ImageBuilder(data, legendColorService);
    }

    /// <summary>
    /// Обновить гистограмму
    /// </summary>
    public void Update()
    {
        Guard.ThrowIf.Argument.IsNull(_imageBuilder);

        var task = new Task<ImageSource?>(() =>
        {
            try
            {
                var bitmap = _imageBuilder.CreateImageSource();
                // The image is built on a pool thread, and freezing it lets the thread that reads
                // Image use it.
                bitmap.Freeze();
                return bitmap;
            }
            catch (Exception)
            {
                // Any build failure produces a null Image instead of a faulted task, so
                // task.Result in NotifyAll does not throw.
                return null;
            }
        });

        AddTask(task);
        // The continuation runs on the scheduler that is current when Update is called.
        task.ContinueWith(NotifyAll, TaskScheduler.Current);
        task.Start();
    }

    private void AddTask(Task<ImageSource?> task)
    {
        lock (_tasks)
        {
            _tasks.Add(task);
        }
        // The notification is raised outside the lock.
        OnPropertyChanged(nameof(IsLoading));
    }

    private void EndTask(Task<ImageSource?> task)
    {
        lock (_tasks)
        {
            _tasks.Remove(task);
        }

        OnPropertyChanged(nameof(IsLoading));
    }

    /// <summary>
    /// Сообщить всем об окончании построения гистограммы
    /// </summary>
    /// <param name="task">Задача построения гистограммы</param>
    private void NotifyAll(Task<ImageSource?> task)
    {
        // Image is set before the task is removed, so by the time IsLoading reports false the new
        // image is already in place.
        Image = task.Result;
        EndTask(task);
        OnPropertyChanged(nameof(Image));
    }
}
