/*
 * Actions that change the calculator page's view state rather than a calculation. Each carries one
 * value or none. Every action here except CalculatorLoadedAction has a matching With method on
 * CalculatorPageModel: visible and extended content, memory content, the shortcuts modal,
 * converter side selection and text box focus.
 */
using Flux;
using PageMode = Calculator2.Domain.MainPage.PageMode;

namespace Calculator2.Domain.CalculatorPage
{
    using Calculator = Calculator2.Domain.Calculator.Calculator;

    internal class UpdateVisibleContentAction : IReduxAction
    {
        public UpdateVisibleContentAction(Content content)
        {
            Content = content;
        }

        public Content Content { get; }
    }

    internal class UpdateVisibleExtendedContentAction : IReduxAction
    {
        public UpdateVisibleExtendedContentAction(Content content)
        {
            Content = content;
        }

        public Content Content { get; }
    }

    internal class UpdateMemoryContentAction : IReduxAction
    {
        public UpdateMemoryContentAction(MemoryContent memoryContent)
        {
            MemoryContent = memoryContent;
        }

        public MemoryContent MemoryContent { get; }
    }
    
    internal class ShowShortcutsModalAction : IReduxAction
    {
        /// <summary>
        /// The key is the same kind of value that WithOpenShortcutsModal stores as LastEnteredKey.
        /// </summary>
        public ShowShortcutsModalAction(char key)
        {
            Key = key;
        }

        public char Key { get; }
    }

    internal class HideShortcutsModalAction : IReduxAction
    {
    }
    
    internal class SelectConvertFromAction : IReduxAction
    {
        /// <summary>
        /// Precondition: the calculator must be Currency or Units, the only keys
        /// CalculatorPageModelExtensions has converter content for. Any other value makes its
        /// lookup throw. The same holds for SelectConvertToAction.
        /// </summary>
        public SelectConvertFromAction(Calculator calculator)
        {
            Calculator = calculator;
        }

        public Calculator Calculator { get; }
    }

    internal class SelectConvertToAction : IReduxAction
    {
        public SelectConvertToAction(Calculator calculator)
        {
            Calculator = calculator;
        }

        public Calculator Calculator { get; }
    }
    
    internal class SetTextBoxFocusAction : IReduxAction
    {
        public SetTextBoxFocusAction(bool hasFocus)
        {
            HasFocus = hasFocus;
        }

        public bool HasFocus { get; }
    }

    internal class CalculatorLoadedAction : IReduxAction
    {
        public CalculatorLoadedAction(Calculator calculator)
        {
            Calculator = calculator;
        }
        public Calculator Calculator { get; }
    }
}
