/*
 * Creates boiler drawing views and copies the boiler parameters held on the creator into each view
 * after the base copy.
 */
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Platform.Platform;
using Prisarix.Acad.BuildingModel.ModelObjectsDwgViewsCreators;
using Prisarix.Acad.BuildingModel.ModelObjectsViews;

namespace Prisarix.Heating.Nets;

internal sealed class HeatingBoilerDwgViewCreator : ElementModelDwgViewCreator
{
    public HeatingBoilerDwgViewCreator( WoUgoData ugoData ) : base( ugoData )
    {
    }

    public string DbName { get; set; }
    public string TitleName { get; set; }
    public double Level { get; set; }
    public double FeedTemperature { get; set; }
    public double ReturnTemperature { get; set; }

    protected override void CopyParamsToView( ElementModel modelObject, ElementModelDwgView view )
    {
        base.CopyParamsToView( modelObject, view );
        // The boiler fields are copied only when the view is a HeatingBoilerModelDwgView. They are
        // read from the creator at copy time, so the creator's properties must be set before the
        // copy runs.
        if( view is HeatingBoilerModelDwgView htView )
        {
            htView.DbName = DbName;
            htView.TitleName = TitleName;
            htView.Level = Level;
            htView.FeedTemperature = FeedTemperature;
            htView.ReturnTemperature = ReturnTemperature;
        }
    }

    protected override IBuildingModelObjectDwgView CreateView( IAcadNet net, IBuildingModelObject modelObject )
    {
        // The view is created through CreateWoObject in the given net for the model's owner, and
        // the copy step fills it afterwards.
        return CreateWoObject<HeatingBoilerModelDwgView>( net, modelObject.Owner );
    }
}
