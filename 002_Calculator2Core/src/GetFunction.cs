/*
 * Delegate resolving a FunctionId to the one-argument function that computes it.
 */
using System;

namespace Calculator2.Core
{
	public delegate Func<T, T> GetFunction<T>(FunctionId functionId);
}
