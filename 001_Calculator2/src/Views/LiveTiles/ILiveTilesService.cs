/*
 * Contract for asynchronously pinning a given calculator to the Start screen.
 */
using System.Threading.Tasks;
using Calculator2.Domain.Calculator;

namespace Calculator2.Views.LiveTiles
{
    public interface ILiveTilesService
    {
        Task PinToStartAsync(Domain.Calculator.Calculator calculator);
    }
}
