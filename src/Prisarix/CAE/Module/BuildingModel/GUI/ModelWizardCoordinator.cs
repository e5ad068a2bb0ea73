/*
 * Keeps the wizard's object-model tree in step with property changes on domain models. Each
 * registration links an observed model to a tree node, the contributor that owns it and a selector
 * that maps a property name to change kinds. Handler routes a PropertyChanged event to the
 * sender's registrations. For each kind, the node's text is refreshed, its siblings are re-sorted
 * with a request to restore the selection last passed to NotifySelectionChanged, or the
 * contributor is rebuilt between the Before and After structure events. Unregister drops one
 * contributor's registrations, and Dispose clears them all.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Prisarix.CAE.Module.BuildingModel.BuildingModelWizardPlugins;
using Prisarix.Extensions;
using Prisarix.Studio;
using Prisarix.Studio.Tree;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.GUI;

public sealed class ModelWizardCoordinator : IDisposable
{
    /// <summary>
    /// Keyed by the observed model object with the dictionary's default key equality; one model can
    /// hold several registrations, including duplicates.
    /// </summary>
    private readonly Dictionary<object, List<NodeRegistration>> _registrations = new();

    /// <summary>
    /// Set only by NotifySelectionChanged and replayed through SelectionRestoreRequested after an
    /// order change.
    /// </summary>
    private IItem? _lastSelected;

    /// <summary>
    /// Предложить главному дереву восстановить выделение. 
    /// </summary>
    public event Action<IItem>? SelectionRestoreRequested;

    /// <summary>
    /// Raised immediately before and after each contributor rebuild, once per StructureChanged
    /// kind.
    /// </summary>
    public event Action? BeforeStructureChanged;
    public event Action? AfterStructureChanged;

    public void RegisterPropertyObserve(
        object observableModel,
        IModelWizardCoordinatorItem viewModel,
        IObjectModelTreeContributor contributor,
        DomainChangeKindSelectorDelegate changeKindSelector)
    {
        ThrowIf.Argument.IsNull(observableModel);
        ThrowIf.Argument.IsNull(viewModel);
        ThrowIf.Argument.IsNull(contributor);
        ThrowIf.Argument.IsNull(changeKindSelector);

        var registration = new NodeRegistration(viewModel, contributor, changeKindSelector);
        // The first registration for a model creates its list; registering the same trio twice
        // adds it twice, so it reacts twice per change.
        _registrations
            .GetOrAdd(observableModel, () => [])
            .Add(registration);
    }

    public void Handler(
        object sender,
        PropertyChangedEventArgs eventArgs)
    {
        ThrowIf.Argument.IsNull(eventArgs);
        ThrowIf.Argument.IsNull(sender);
        // A null PropertyName is accepted here and ignored later; an empty name is passed to the
        // selector unchanged.
        OnPropertyChanged(sender, eventArgs.PropertyName);
    }

    public void Unregister(IObjectModelTreeContributor contributor)
    {
        ThrowIf.Argument.IsNull(contributor);

        // 1. Находим все ключи, у которых есть хотя бы одна регистрация этого contributor
        var affectedObservables = _registrations
            .Where(kv => kv.Value.Any(reg => reg.Contributor == contributor))
            .Select(kv => kv.Key)
            .ToList(); // materialize, чтобы можно было изменять _registrations во время обхода
        
        // 2. Для каждого такого ключа удаляем регистрации данного contributor'а
        foreach (var observable in affectedObservables)
        {
            ThrowIf.Invariant.Failed(observable != null);

            if (_registrations.TryGetValue(observable, out var registrations))
            {
                ThrowIf.Variable.IsNull(registrations);
                // Contributors are compared by reference, so only this exact instance's
                // registrations are removed.
                registrations.RemoveAll(reg => reg.Contributor == contributor);
            }

            // 3. Если список стал пустым, удаляем и сам key из словаря
            if (registrations.Count == 0)
            {
                _registrations.Remove(observable);
            }
        }
    }
    
    public void NotifySelectionChanged(IItem? selectedItem)
    {
        _lastSelected = selectedItem;
    }
    
    private void OnPropertyChanged(
        object sender,
        string? propertyName)
    {
        // Events from models with no registrations, or without a property name, do nothing.
        if (!_registrations.TryGetValue(sender, out var registrations) || propertyName is null)
            return;

        ThrowIf.Variable.IsNull(registrations);
        
        // The list is iterated as a snapshot, so registrations added or removed by a rebuild or by
        // event handlers do not disturb this loop; removed ones still receive this event.
        foreach (var registration in registrations.ToList())
        {
            var kinds = 
                registration.ChangeKindSelector(propertyName);
            ThrowIf.Variable.IsNull(kinds);

            // A selector may return several kinds, handled in order; for example, TextChanged then
            // OrderChanged updates the text and then re-sorts.
            foreach (var kind in kinds)
            {
                switch (kind)
                {
                    case DomainChangeKind.TextChanged:
                    {
                        registration.Node.UpdateText();
                        break;
                    }
                    case DomainChangeKind.OrderChanged:
                    {
                        // The selection is captured before sorting and requested again afterwards.
                        var selection = _lastSelected;

                        var parent = registration.Node.Parent;
                        // A node without a parent is not sorted, but the restore request is still
                        // raised.
                        parent?.Children.InsertionSort();
                        
                        if (selection is not null)
                            SelectionRestoreRequested?.Invoke(selection);

                        break;
                    }
                    case DomainChangeKind.StructureChanged:
                    {
                        BeforeStructureChanged?.Invoke();
                        registration.Contributor.Rebuild();
                        AfterStructureChanged?.Invoke();
                        break;
                    }
                    case DomainChangeKind.None:
                        break;
                    default:
                        // Values outside the handled kinds throw.
                        throw new ArgumentOutOfRangeException();
                } 
            }
        }
    }

    public void Dispose()
    {
        // Only registrations are cleared; event subscribers and the last selection stay.
        _registrations.Clear();
    }

    private sealed record NodeRegistration(
        IModelWizardCoordinatorItem Node,
        IObjectModelTreeContributor Contributor,
        DomainChangeKindSelectorDelegate ChangeKindSelector);
}
