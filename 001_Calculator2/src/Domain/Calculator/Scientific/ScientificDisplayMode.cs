/*
 * Three display modes for scientific results; Automatic is the default value.
 */
namespace Calculator2.Domain.Calculator.Scientific
{
    enum ScientificDisplayMode
    {
        Automatic,
        FixedPoint,
        Scientific,
    }
}
