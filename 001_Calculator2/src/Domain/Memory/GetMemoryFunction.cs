/*
 * Maps a function id to a function that reduces a sequence to one value.
 */
using System;
using System.Collections.Generic;

namespace Calculator2.Domain.Memory
{
    public delegate Func<IEnumerable<T>, T> GetMemoryFunction<T>(MemoryFunctionId functionId);
}
