/*
 * A memory entry whose number is kept as a string and set once at construction.
 */
namespace Calculator2.Domain.Memory
{
    public class MemoryItem
    {
        public MemoryItem(string number)
        {
            Number = number;
        }

        public string Number { get; }
    }
}
