/*
 * Contract for refreshing the currency live tile from a sequence of converter tile view models.
 */
using System.Collections.Generic;

namespace Calculator2.Views.LiveTiles
{
    public interface ICurrencyLiveTileUpdater
    {
        void Update(
            IEnumerable<ConverterLiveTileViewModel> converterLiveTileViewModels);
    }
}
