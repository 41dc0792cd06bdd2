/*
 * An immutable pair of display strings, a conversion's name and its formatted text, both fixed at
 * construction.
 */
namespace Calculator2.Views.LiveTiles
{
    public class ConverterLiveTileViewModel
    {
        public string ConversionName { get; }
        public string Conversion { get; }

        public ConverterLiveTileViewModel(string conversionName, string conversion)
        {
            ConversionName = conversionName;
            Conversion = conversion;
        }
    }
}
