// Stand-in for the Android.Widget views (TextView, Button, EditText, layouts, scroll views, ImageView, ProgressBar) of Mono.Android.
using System;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Imitates Android widget views: TextView keeps its text and a text size read from layout
    /// attributes, and raises TextChanged when the text changes. ImageView records the image
    /// resource id it was given. The button, edit, progress, layout and scroll classes only pass
    /// their constructors on.
    /// </summary>
    public class TextView : View
    {
        private const float DefaultTextSize = 14f;
        private string _text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        /// <summary>Reads android:text (literal or @string/x) and android:textSize.</summary>
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var text = AndroidAttribute(attrs, "text");
            if (text != null)
            {
                _text = ResourceTable.Resolve(text);
            }
            var size = AndroidAttribute(attrs, "textSize");
            if (size != null)
            {
                var digits = size.TrimEnd('s', 'p', 'd', 'i', 'x');
                if (float.TryParse(digits, NumberStyles.Float, CultureInfo.InvariantCulture, out var value))
                {
                    TextSize = value;
                }
            }
        }

        /// <summary>Setting a different text raises TextChanged.</summary>
        public string Text
        {
            get => _text;
            set
            {
                var text = value ?? string.Empty;
                if (text == _text)
                {
                    return;
                }
                var before = _text.Length;
                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(new Java.Lang.String(text), 0, before, text.Length));
            }
        }

        /// <summary>Formatted text is kept as its plain characters.</summary>
        public Java.Lang.ICharSequence TextFormatted
        {
            get => new Java.Lang.String(_text);
            set => Text = value?.ToString();
        }

        public virtual float TextSize { get; set; } = DefaultTextSize;

        public virtual Typeface Typeface { get; set; } = Typeface.Default;

        public event EventHandler<TextChangedEventArgs> TextChanged;

        /// <summary>
        /// The unit is ignored and the number is stored as given, unlike Android, which converts
        /// the size to pixels so TextSize reads back in pixels.
        /// </summary>
        public virtual void SetTextSize(ComplexUnitType unit, float size) => TextSize = size;

        public override string ToString() => base.ToString() + " \"" + _text + "\"";
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            ImageResourceId = ResourceTable.GetId(AndroidAttribute(attrs, "src"));
        }

        /// <summary>Stand-in only: the drawable shown.</summary>
        public int ImageResourceId { get; private set; }

        public void SetImageResource(int resId) => ImageResourceId = resId;
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }

        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
    }
}
