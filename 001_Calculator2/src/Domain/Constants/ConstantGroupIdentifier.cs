/*
 * Identifies thirteen groups of constants, from AdoptedValues to Universal. The implicit values
 * follow declaration order, so inserting or reordering members renumbers the ones after them.
 */
namespace Calculator2.Domain.Constants
{
    public enum ConstantGroupIdentifier
    {
        AdoptedValues,
        Astrophysical,
        AtomicAndNuclear1,
        AtomicAndNuclear2,
        ChaosTheory,
        Combinatorics,
        Electromagnetic,
        MathematicalAnalysis,
        Mathematical,
        NaturalUnits,
        NumberTheory,
        PhysicoChemical,
        Universal,
    }
}
