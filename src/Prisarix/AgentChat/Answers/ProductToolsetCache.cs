using System;
using System.Threading.Tasks;
using Prisarix.AgentChat.Hosting;
using Prisarix.AgentChat.Products;
using Prisarix.AgentChat.Sessions;
using Prisarix.Scaffolding;
using Prisarix.Common.Guard;

namespace Prisarix.AgentChat.Answers;

/// <summary>
/// Keeps one product's toolset for an answer, shared by everything that describes or runs its tools.
/// </summary>
/// <remarks>
/// Describing a toolset is asynchronous, and two calls racing for it would start two setups. The
/// cache remembers the answer, asks for it one call at a time, and the product lets the cache
/// know when the answer is no longer valid, so it can be asked again.
/// </remarks>
internal sealed class ProductToolsetCache : Disposable {
    private readonly IChatProduct _product;
    private readonly ChatHost _host;
    private readonly IProductToolsChanged? _changes;
    private readonly MainThreadRelay _toolsChanged;
    private int _version;

    /// <summary>
    /// Runs the cached calls in the order they were asked for, one at a time.
    /// </summary>
    public ProductCallQueue Calls { get; } = new();

    public ProductToolsetCache(IChatProduct product, ChatHost host) {
        ThrowIf.Argument.IsNull(product, nameof(product));
        ThrowIf.Argument.IsNull(host, nameof(host));
        _product = product;
        _host = host;
        _toolsChanged = new MainThreadRelay(Forget, "ToolsChanged", host.Log);
        _changes = product as IProductToolsChanged;
        if (_changes is not null) {
            _changes.ToolsChanged += ToolsChanged;
        }
    }

    /// <summary>
    /// Raised when the toolset has been forgotten and will be asked for again.
    /// </summary>
    public event EventHandler? Changed;

    /// <summary>
    /// The toolset most recently described, while there is one.
    /// </summary>
    public ProductToolset? Current { get; private set; }

    /// <summary>
    /// Returns the toolset, describing it once for every caller while it is current.
    /// </summary>
    public async Task<ProductToolset> GetAsync() {
        ProductToolset? cached = Current;
        if (cached is not null) {
            return cached;
        }
        // Waiting calls queue behind one another; DescribeAsync checks the cache again so only the
        // first actually describes.
        return await Calls.RunAsync(DescribeAsync).ConfigureAwait(true);
    }

    protected override void FreeManagedResources() {
        if (_changes is not null) {
            _changes.ToolsChanged -= ToolsChanged;
        }
        _toolsChanged.Dispose();
    }

    private async Task<ProductToolset> DescribeAsync() {
        ProductToolset? cached = Current;
        if (cached is not null) {
            return cached;
        }
        int version = _version;
        ProductToolset description = await _product.Tools
            .DescribeAsync(_host.Shutdown).ConfigureAwait(true);
        // A change during describing bumps the version; that result is still returned but not
        // cached, so the next call asks again.
        if (version == _version) {
            Current = description;
        }
        return description;
    }

    /// <summary>
    /// The product may raise this on any thread; the relay forwards it so Forget runs on the main
    /// thread.
    /// </summary>
    private void ToolsChanged(object? _, EventArgs __) => _toolsChanged.Raise();

    private void Forget() {
        Current = null;
        _version++;
        Changed?.Invoke(this, EventArgs.Empty);
    }
}
