/*
 * Caches the fitting creator the factory returns for the FittingModel code (109), building it on
 * the first read of FittingCreator. While the component is active, each OnUgoReloaded event clears
 * the cache so the next read asks the factory again. A null result is cached too until then.
 */
using Prisarix.Acad.Module;
using Prisarix.Common.Guard;
using Prisarix.ModuleBase;
using Prisarix.Utils;

namespace Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;

[Component]
public sealed class ModelFittingDwgCreator : CwComponent, IModelFittingDwgCreator
{
    private readonly IFittingCreatorFactory _fittingCreatorFactory;
    private readonly IUgoBaseComponent _ugoBaseComponent;
    private IFittingCreator? _fittingCreator;
    private bool _needCreate = true;

    public ModelFittingDwgCreator(IFittingCreatorFactory fittingCreatorFactory, IUgoBaseComponent ugoBaseComponent)
    {
        Guard.ThrowIf.Argument.IsNull(ugoBaseComponent, nameof(ugoBaseComponent));
        Guard.ThrowIf.Argument.IsNull(fittingCreatorFactory, nameof(fittingCreatorFactory));
        _fittingCreatorFactory = fittingCreatorFactory;
        _ugoBaseComponent = ugoBaseComponent;
    }

    public void ReinitializeFittingCreator()
    {
        _fittingCreator = null;
        _needCreate = true;
    }

    /// <summary>
    /// Without Activate no reload clears the cache, so the first creator built is kept.
    /// </summary>
    public override void Activate()
    {
        _ugoBaseComponent.OnUgoReloaded += ReinitializeFittingCreator;
    }

    public override void Deactivate()
    {
        _ugoBaseComponent.OnUgoReloaded -= ReinitializeFittingCreator;
    }

    public IFittingCreator? FittingCreator
    {
        get
        {
            if (_needCreate)
            {
                _fittingCreator = _fittingCreatorFactory.GetFittingCreator((int)AcadDevices.FittingModel);
                _needCreate = false;
            }

            return _fittingCreator;
        }
    }
}
