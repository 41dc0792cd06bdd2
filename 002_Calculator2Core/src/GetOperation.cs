/*
 * Delegate resolving an Operator to its two-argument function, taking left then right.
 */
using System;

namespace Calculator2.Core
{
	public delegate Func<T, T, T> GetOperation<T>(Operator @operator);
}
