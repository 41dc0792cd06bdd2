/*
 * Holds one immutable constant: its identifier, group, numeric value, display symbol and optional
 * units, all set once by the constructor and exposed through get-only properties.
 */
namespace Calculator2.Domain.Constants
{
	public class Constant
	{
		#region Public Constructors

		/// <summary>
		/// Nothing is checked here, and units defaults to null, so code that reads Units must allow
		/// for a constant that has none.
		/// </summary>
		public Constant(ConstantIdentifier id,
		                ConstantGroupIdentifier constantGroupIdentifier,
		                double value,
		                string symbol,
		                string units = null)
		{
			Id = id;
			ConstantGroupIdentifier = constantGroupIdentifier;
			Value = value;
			Units = units;
			Symbol = symbol;
		}

		#endregion Public Constructors
		#region Public Properties

		public ConstantIdentifier Id { get; }

		public ConstantGroupIdentifier ConstantGroupIdentifier { get; }

		public double Value { get; }

		public string Units { get; }

		public string Symbol { get; }

		#endregion Public Properties
	}
}
