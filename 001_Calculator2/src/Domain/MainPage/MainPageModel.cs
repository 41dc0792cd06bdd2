/*
 * Immutable main-page state made of the page mode and the menu-open flag. The With methods return
 * a changed copy rather than mutating, which the reducer relies on.
 */
namespace Calculator2.Domain.MainPage
{
    internal sealed class MainPageModel
    {
        public MainPageModel(PageMode pageMode, bool isMainMenuOpen)
        {
            PageMode = pageMode;
            IsMainMenuOpen = isMainMenuOpen;
        }

        /// <summary>
        /// Default state: compact mode with the menu closed.
        /// </summary>
        public MainPageModel()
        {
            PageMode = PageMode.Compact;
            IsMainMenuOpen = false;
        }

        public PageMode PageMode { get; }
        public bool IsMainMenuOpen { get; }

        public MainPageModel WithPageMode(PageMode pageMode) => new MainPageModel(pageMode, IsMainMenuOpen);
        public MainPageModel WithMainMenuOpen(bool open) => new MainPageModel(PageMode, open);
    }
}
