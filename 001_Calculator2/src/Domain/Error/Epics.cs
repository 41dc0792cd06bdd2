/*
 * Turns calculator error statuses in the state stream into ShowMessageAction values that carry a
 * fixed title and a message key for the specific error.
 */
using System.Collections.Generic;
using System.Reactive.Linq;
using Calculator2.Common;
using Calculator2.Domain.Calculator;
using Calculator2.Domain.Messaging;
using Calculator2.Domain.Resources;
using Flux;

namespace Calculator2.Domain.Error
{
    internal static class Epics
    {
        /// <summary>
        /// A status with no entry here produces no message. UnspecifiedError shares the
        /// invalid-argument text.
        /// </summary>
        private static readonly IReadOnlyDictionary<CalculationActionStatus, ResourceKey> ResourceKeysByError =
            new Dictionary<CalculationActionStatus, ResourceKey>
            {
                { CalculationActionStatus.DivideByZeroError, ResourceKey.ErrorMessageDivideByZero },
                { CalculationActionStatus.ResultOutOfScopeError, ResourceKey.ErrorMessageResultOutOfScope },
                { CalculationActionStatus.InvalidArgumentError, ResourceKey.ErrorMessageInvalidArgument },
                { CalculationActionStatus.UnspecifiedError, ResourceKey.ErrorMessageInvalidArgument }
            };

        /// <summary>
        /// Each state is mapped to its last calculator status through SelectDistinct and filtered
        /// to statuses found in the table. The matching key becomes the message body.
        /// </summary>
        public static ChangeEpic<State> ShowCalculationErrorMessage() => 
            (_, stateObservable) =>
                stateObservable
                    .SelectDistinct(state => state.CalculatorLastActionStatus())
                    .Where(error => ResourceKeysByError.ContainsKey(error))
                    .Select(error => new ShowMessageAction(ResourceKey.ErrorMessageTitleCalculationError, 
                        ResourceKeysByError[error]));
    }
}
