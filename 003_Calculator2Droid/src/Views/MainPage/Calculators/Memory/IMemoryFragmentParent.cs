/*
 * Lets memory fragments reach the memory and statistics view models held by the object that hosts
 * them.
 */
using Calculator2.Views.MainPage.Calculators.Memory;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory {

internal interface IMemoryFragmentParent {

    MemoryViewModel MemoryViewModel { get; }

    StatisticsViewModel StatisticsViewModel { get; }

}

}
