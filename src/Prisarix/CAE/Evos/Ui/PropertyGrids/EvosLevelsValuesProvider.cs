/*
 * Supplies a fixed list of Evos levels as the choices of a property grid editor.
 */
using System.Collections.Generic;
using Evos.Api.Model.Read;
using Prisarix.Studio;

namespace Prisarix.CAE.Evos.Ui.PropertyGrids
{
    public sealed class EvosLevelsValuesProvider : ValueListConverter<object, EvosLevelLocation>
    {
        private readonly List<EvosLevelLocation> _availableLevels;

        public EvosLevelsValuesProvider(List<EvosLevelLocation> availableLevels)
        {
            _availableLevels = availableLevels;
        }
        /// <summary>
        /// The edited object is ignored, and the list instance given to the constructor is
        /// returned, so later changes to that list appear in the choices.
        /// </summary>
        protected override List<EvosLevelLocation> GetValues(object obj)
        {
            return _availableLevels;
        }
    }
}
