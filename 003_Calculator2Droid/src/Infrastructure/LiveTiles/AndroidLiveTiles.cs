using System.Collections.Generic;
using System.Threading.Tasks;
using Calculator2.Views.LiveTiles;

namespace Calculator2.Droid.Infrastructure.LiveTiles {

/// <summary>
/// Android has no Start-screen tiles, so pinning and tile updates do nothing.
/// </summary>
internal sealed class AndroidLiveTiles : ILiveTilesService, ICalculatorLiveTilesUpdater, ICurrencyLiveTileUpdater, IUnitsLiveTileUpdater {

    public Task PinToStartAsync(Domain.Calculator.Calculator calculator) {
        return Task.CompletedTask;
    }

    public void UpdateTiles(IEnumerable<string> expressions) {}

    public void Update(IEnumerable<ConverterLiveTileViewModel> converterLiveTileViewModels) {}

}

}
