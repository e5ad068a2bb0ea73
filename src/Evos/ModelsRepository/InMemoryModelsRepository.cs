using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Evos.Collaboration.Core.Operations;
using Evos.Collaboration.VCS;
using Evos.ModelsRepository.Connection;
using Evos.ModelsRepository.DataProvider;
using Evos.ModelsRepository.Families;
using Evos.ModelsRepository.PredefinedFamilies;
using Evos.ModelsRepository.Products;

namespace Evos.ModelsRepository;

/// <summary>
/// A models repository kept in memory, under version control: each write transaction is a list of
/// operations, kept as a local change until <see cref="CommitLocalChanges"/>; the contents are what
/// the operations of all the transactions made. A transaction that fails leaves nothing behind.
/// </summary>
public sealed class InMemoryModelsRepository : IConcurrentRepository, IConcurrentVCSRepository
{
    private static readonly ITypeDefinition[] TypeDefinitions =
    {
        new TypeDefinition(typeof(IReadOnlyProduct), "Продукт"),
        new TypeDefinition(typeof(IReadOnlyProductInstance), "Экземпляр продукта"),
        new TypeDefinition(typeof(IFamily), "Семейство"),
        new TypeDefinition(typeof(string), "Строка"),
        new TypeDefinition(typeof(double), "Вещественное число"),
        new TypeDefinition(typeof(int), "Целое число"),
        new TypeDefinition(typeof(bool), "Логическое значение"),
        new TypeDefinition(typeof(Guid), "Идентификатор"),
    };

    private readonly object _sync = new();
    private readonly List<VCSTransaction> _committed = new();
    private readonly List<VCSTransaction> _uncommitted = new();
    // No client of this repository creates families of its own: the list stays as the repository
    // was opened.
    private readonly List<IFamilyDescription> _customFamilyDescriptions = new();
    private RepositoryState _state = new();

    /// <summary>
    /// Runs <paramref name="write"/> as one transaction described by <paramref name="description"/>.
    /// What it wrote becomes a local uncommitted change; when it throws, its operations are undone
    /// and the exception goes on to the caller.
    /// </summary>
    public void ExecuteTransaction(TransactionDescription description, Action<InMemoryRepositoryWriter> write)
    {
        if (write == null) throw new ArgumentNullException(nameof(write));

        lock (_sync)
        {
            var writer = new InMemoryRepositoryWriter(_state);
            try
            {
                write(writer);
            }
            catch
            {
                // The operations already applied are undone by making the contents again from the
                // transactions that were kept.
                _state = Replay(_committed.Concat(_uncommitted));
                throw;
            }

            if (writer.Operations.Count > 0)
            {
                _uncommitted.Add(new VCSTransaction(Guid.NewGuid(), description, writer.Operations.ToList()));
            }
        }
    }

    /// <summary> Makes the local changes committed: they leave the list of uncommitted changes. </summary>
    public void CommitLocalChanges()
    {
        lock (_sync)
        {
            _committed.AddRange(_uncommitted);
            _uncommitted.Clear();
        }
    }

    public IRepositoryReadConnection ReadConnection(bool includeHidden = false) => new ReadAccess(this);

    public IVCSReadConnection VCSReadConnection() => new VCSReadAccess(this);

    private static RepositoryState Replay(IEnumerable<VCSTransaction> transactions)
    {
        var state = new RepositoryState();
        foreach (Operation operation in transactions.SelectMany(t => t.Operations))
        {
            operation.Apply(state);
        }

        return state;
    }

    private sealed class TypeDefinition : ITypeDefinition
    {
        public TypeDefinition(Type valueType, string localizedName)
        {
            ValueType = valueType;
            LocalizedName = localizedName;
        }

        public Type ValueType { get; }

        public string LocalizedName { get; }
    }

    private sealed class ReadAccess : IRepositoryReadConnection
    {
        private readonly InMemoryModelsRepository _repository;

        public ReadAccess(InMemoryModelsRepository repository) => _repository = repository;

        public IEnumerable<IFamilyDescription> FamilyDescriptions => PredefinedFamilyDescriptions.All;

        public IEnumerable<IFamilyDescription> CustomFamilyDescriptions
        {
            get
            {
                lock (_repository._sync)
                {
                    return _repository._customFamilyDescriptions.ToList();
                }
            }
        }

        public IEnumerable<ITypeDefinition> GetTypeDefinitions() => TypeDefinitions;

        public bool TryGetProduct(ModelId modelId, [NotNullWhen(true)] out IReadOnlyProduct? product)
        {
            lock (_repository._sync)
            {
                product = modelId != null && _repository._state.Products.TryGetValue(modelId, out var found) ? found : null;
                return product != null;
            }
        }

        public bool TryGetFamily(FamilyId familyId, [NotNullWhen(true)] out IFamily? family)
        {
            lock (_repository._sync)
            {
                family = familyId != null && _repository._state.Families.TryGetValue(familyId, out var found) ? found : null;
                return family != null;
            }
        }

        public void Dispose()
        {
        }
    }

    private sealed class VCSReadAccess : IVCSReadConnection
    {
        private readonly InMemoryModelsRepository _repository;

        public VCSReadAccess(InMemoryModelsRepository repository) => _repository = repository;

        public IEnumerable<VCSTransaction> LocalUncommittedChanges()
        {
            lock (_repository._sync)
            {
                return _repository._uncommitted.ToList();
            }
        }

        public void Dispose()
        {
        }
    }
}
