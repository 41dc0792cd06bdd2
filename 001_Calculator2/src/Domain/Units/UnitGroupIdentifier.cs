namespace Calculator2.Domain.Units
{
    /// <summary>
    /// Identifies twenty-six unit groups, from Acceleration to Volume, in alphabetical order.
    /// Inserting a member renumbers every member after it.
    /// </summary>
    public enum UnitGroupIdentifier
    {
        Acceleration,
        Angle,
        Area,
        Data,
        Density,
        ElectricCharge,
        ElectricDipole,
        Energy,
        Flow,
        Force,
        Frequency,
        Fuel,
        Illuminance,
        Length,
        Luminance,
        Mass,
        Power,
        Pressure,
        Radiation,
        Temperature,
        Time,
        Torque,
        Velocity,
        ViscosityDynamic,
        ViscosityKinematic,
        Volume,
    }
}
