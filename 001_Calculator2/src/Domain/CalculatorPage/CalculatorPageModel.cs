/*
 * Immutable view state of the calculator page. It records the content of the standard and extended
 * panels, the memory view, the shortcuts modal and its last key, the selected converter side, and
 * text box focus. Each With method returns a new model. ContentMode picks the panel that applies
 * for a page mode, and GetCommandBarMode derives the command bar from that panel's content.
 * Selecting a converter side also toggles the converter list through
 * CalculatorPageModelExtensions.
 */
using Flux;
using PageMode = Calculator2.Domain.MainPage.PageMode;

namespace Calculator2.Domain.CalculatorPage
{
    using Calculator = Calculator2.Domain.Calculator.Calculator;

    internal sealed class CalculatorPageModel
    {
        /// <summary>
        /// The true initialiser matters for the one-argument constructor, which otherwise sets only
        /// the extended content. The full constructor always overwrites it.
        /// </summary>
        public bool IsConvertFromSelected { get; } = true;

        public CalculatorPageModel(Content visibleContent, Content visibleExtendedContent,
            MemoryContent memoryContent,
            bool shortcutsModalOpen, bool convertFromSelected,bool textBoxGotFocus, char lastEnteredKey = '\0')
        {
            VisibleContent = visibleContent;
            VisibleExtendedContent = visibleExtendedContent;
            MemoryContent = memoryContent;
            IsShortcutsModalOpen = shortcutsModalOpen;
            IsConvertFromSelected = convertFromSelected;
            HasTextBoxGotFocus = textBoxGotFocus;
            LastEnteredKey = lastEnteredKey;
        }

        /// <summary>
        /// Leaves VisibleContent, MemoryContent, the other flags and LastEnteredKey at their type
        /// defaults, while IsConvertFromSelected keeps its initial true.
        /// </summary>
        public CalculatorPageModel(Content visibleExtendedContent)
        {
            VisibleExtendedContent = visibleExtendedContent;
        }

        public Content VisibleContent { get; }
        public Content VisibleExtendedContent { get; }
        public MemoryContent MemoryContent { get; }
        public bool IsShortcutsModalOpen { get; }
        public bool HasTextBoxGotFocus { get; }
        public char LastEnteredKey { get; }

        public Content ContentMode(PageMode mode)
        {
            switch (mode)
            {
                // The default PageMode value reads the standard panel; every other mode reads the
                // extended one.
                case default(PageMode):
                    return VisibleContent;
                default:
                    return VisibleExtendedContent;
            }
        }

        public CommandBarMode GetCommandBarMode(PageMode mode)
        {
            // Favourites and History map directly to their bars; any other content yields Hidden.
            switch (ContentMode(mode))
            {
                case Content.Favourites: return CommandBarMode.Favourites;
                // Memory shows its command bar only for MemoryContent.Values; anything else falls
                // through to Hidden.
                case Content.Memory:
                {
                    switch (MemoryContent)
                    {
                        case MemoryContent.Values: return CommandBarMode.Memory;
                    }

                    break;
                }
                case Content.History: return CommandBarMode.History;
            }

            return CommandBarMode.Hidden;
        }

        public CalculatorPageModel WithVisibleContent(Content content, PageMode pageMode)
        {
            // Default always clears the standard panel, even in extended mode, and keeps the
            // extended content.
            if (content == Content.Default)
                return new CalculatorPageModel(content, VisibleExtendedContent, MemoryContent, IsShortcutsModalOpen, IsConvertFromSelected, HasTextBoxGotFocus,
                    LastEnteredKey);

            // In extended mode the content goes to the extended panel as is, without toggling.
            if (pageMode == PageMode.Extended)
                return new CalculatorPageModel(VisibleContent, content, MemoryContent,
                    IsShortcutsModalOpen, IsConvertFromSelected, HasTextBoxGotFocus, LastEnteredKey);
            // Otherwise choosing the content already shown toggles it off. For example, with
            // History visible, History gives Default while Memory gives Memory.
            return new CalculatorPageModel(content == VisibleContent ? Content.Default : content, VisibleExtendedContent,
                MemoryContent, IsShortcutsModalOpen, IsConvertFromSelected, HasTextBoxGotFocus, LastEnteredKey);
        }
        
        public CalculatorPageModel WithVisibleExtendedContent(Content content)
        {
            return new CalculatorPageModel(VisibleContent, content, MemoryContent,
                IsShortcutsModalOpen, IsConvertFromSelected, HasTextBoxGotFocus, LastEnteredKey);
        }

        public CalculatorPageModel WithMemoryContent(MemoryContent memoryContent)
        {
            return new CalculatorPageModel(VisibleContent, VisibleExtendedContent, memoryContent,
                IsShortcutsModalOpen, IsConvertFromSelected, HasTextBoxGotFocus, LastEnteredKey);
        }
        
        public CalculatorPageModel WithOpenShortcutsModal(char key)
        {
            return new CalculatorPageModel(VisibleContent, VisibleExtendedContent, MemoryContent, true,
                IsConvertFromSelected, HasTextBoxGotFocus, key);
        }
        
        public CalculatorPageModel WithClosedShortcutsModal()
        {
            // LastEnteredKey is not passed, so it returns to '\0'.
            return new CalculatorPageModel(VisibleContent, VisibleExtendedContent, MemoryContent, false, IsConvertFromSelected, HasTextBoxGotFocus);
        }
        
        public CalculatorPageModel WithConvertFromSelected(Calculator calculator, PageMode pageMode)
        {
            // The new model marks convert-from as selected. The synchronisation is then given this
            // model's previous IsConvertFromSelected, so choosing the already-selected side can
            // hide the list. LastEnteredKey returns to '\0'.
            return new CalculatorPageModel(VisibleContent, VisibleExtendedContent, MemoryContent, IsShortcutsModalOpen, true, HasTextBoxGotFocus)
                .WithVisibleContentSynchronisedWithConvertFromSelection(calculator, IsConvertFromSelected, pageMode);
        }
        
        public CalculatorPageModel WithConvertToSelected(Calculator calculator, PageMode pageMode)
        {
            // The side counts as already selected when the previous IsConvertFromSelected was
            // false.
            return new CalculatorPageModel(VisibleContent, VisibleExtendedContent, MemoryContent, IsShortcutsModalOpen, false, HasTextBoxGotFocus)
                .WithVisibleContentSynchronisedWithConvertFromSelection(calculator, !IsConvertFromSelected, pageMode);
        }

        public CalculatorPageModel WithTextBoxFocus(bool focus)
        {
            // LastEnteredKey is not passed, so it also returns to '\0'.
            return new CalculatorPageModel(VisibleContent, VisibleExtendedContent, MemoryContent, IsShortcutsModalOpen, IsConvertFromSelected, focus);
        }
    }
}
