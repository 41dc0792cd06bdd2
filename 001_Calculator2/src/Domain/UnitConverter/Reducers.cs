/*
 * Reduces the unit converter model by building a new model for each unit change, so the
 * constructor's same-group rule applies to every result. Unrelated actions return the model
 * unchanged.
 */
namespace Calculator2.Domain.UnitConverter
{
    using Flux;

    internal static class Reducers
    {
        public static UnitConverterModel Reduce(UnitConverterModel model, IReduxAction action)
        {
            switch (action)
            {
                case SetConvertFromUnitAction a:
                    return model.WithConvertFromUnit(a.UnitIdentifier);

                case SetConvertToUnitAction a:
                    return model.WithConvertToUnit(a.UnitIdentifier);

                case SetUnitConversionAction a:
                    return new UnitConverterModel(a.UnitConversion);

                case SwitchUnitConversionAction _:
                    // Swapping two units of one group passes the constructor's group check, so
                    // both ids are kept.
                    return new UnitConverterModel(model.ConvertToUnitId, model.ConvertFromUnitId);

                default:
                    return model;
            }
        }
    }
}
