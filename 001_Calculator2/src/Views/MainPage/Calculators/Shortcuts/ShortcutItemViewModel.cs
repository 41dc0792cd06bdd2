/*
 * A named shortcut entry that can be filtered by name.
 */
namespace Calculator2.Views.MainPage.Calculators.Shortcuts
{
    public class ShortcutItemViewModel
    {
        internal ShortcutIdentifier Identifier { get; set; }
        public string Name { get; internal set; }

        public bool ContainsTerm(string term)
        {
            // Lowercases both strings, so the match ignores case: "sq" matches "Square".
            return Name.ToLower().Contains(term.ToLower());
        }
    }
}
