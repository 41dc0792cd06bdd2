/*
 * Contract for updating calculator live tiles from a sequence of expression strings.
 */
using System.Collections.Generic;

namespace Calculator2.Views.LiveTiles
{
    public interface ICalculatorLiveTilesUpdater
    {
        void UpdateTiles(IEnumerable<string> expressions);
    }
}
