/*
 * Units counterpart of ICurrencyLiveTileUpdater, with the same converter live tile view model
 * input.
 */
using System.Collections.Generic;

namespace Calculator2.Views.LiveTiles
{
    public interface IUnitsLiveTileUpdater
    {
        void Update(
            IEnumerable<ConverterLiveTileViewModel> converterLiveTileViewModels);
    }
}
