/*
 * Registered as a component, this default-data setter gives an ElBaseBoard its default layer by
 * passing the board and the fixed key "ElBaseBoard" to the injected IObjectDefaultLayerSetter.
 */
namespace Prisarix.Electrica
{
   using Acad.Objects.DefaultDataSetter;
   using Utils;

   [Component]
   internal sealed class ElBaseBoardDefaultLayerSetter: IDefaultDataSetterT<ElBaseBoard>
   {
      readonly IObjectDefaultLayerSetter _defaultLayerSetter;

      #region constructor
      public ElBaseBoardDefaultLayerSetter(IObjectDefaultLayerSetter defaultLayerSetter)
      {
         // A null dependency fails at construction rather than later, in SetupObject.
         Guard.ThrowIf.Argument.IsNull(defaultLayerSetter, "defaultLayerSetter");

         _defaultLayerSetter = defaultLayerSetter;
      }
      #endregion

      public void SetupObject(ElBaseBoard objToSetup)
      {
          this._defaultLayerSetter.SetDefaultLayer(objToSetup, "ElBaseBoard");
      }
   }
}
