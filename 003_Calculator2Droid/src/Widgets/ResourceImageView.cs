using Android.Content;
using Android.Util;
using Android.Widget;

namespace Calculator2.Droid.Widgets
{
    /// <summary>
    /// Image view whose picture is set by drawable name, such as the flag names that the currency
    /// view models supply.
    /// </summary>
    internal sealed class ResourceImageView : ImageView
    {
        private string _imageResource;

        public ResourceImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// A name with no matching drawable resolves to id 0, which leaves the view without an
        /// image.
        /// </summary>
        public string ImageResource
        {
            get => _imageResource;
            set
            {
                _imageResource = value;
                SetImageResource(Context.Resources.GetIdentifier(value, "drawable", Context.PackageName));
            }
        }
    }
}
