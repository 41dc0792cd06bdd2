/*
 * An action that carries one entered key character, fixed when it is built.
 */
using Flux;

namespace Calculator2.Domain
{
    internal class EnterKeyAction : IReduxAction
    {
        public EnterKeyAction(char key)
        {
            Key = key;
        }

        public char Key { get; }
    }
}
