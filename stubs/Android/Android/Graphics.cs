// Stand-in for Android.Graphics (Paint, Typeface), Android.Net.Uri, Android.Animation and Android.Views.Animations of Mono.Android.
using System;

namespace Android.Graphics
{
    public class Typeface : Java.Lang.Object
    {
        public static Typeface Default { get; } = new Typeface();
    }

    public class Paint : Java.Lang.Object
    {
        /// <summary>Glyphs are taken to be half as wide as the text size.</summary>
        private const float AverageGlyphWidth = 0.5f;

        public virtual float TextSize { get; set; }
        public Typeface Typeface { get; private set; }

        /// <summary>
        /// Width is estimated from the character count, not from real glyph metrics as on Android:
        /// "12" at TextSize 40 gives 2 * 40 * 0.5 = 40.
        /// </summary>
        public float MeasureText(string text) => (text ?? string.Empty).Length * TextSize * AverageGlyphWidth;

        public virtual Typeface SetTypeface(Typeface typeface)
        {
            Typeface = typeface;
            return typeface;
        }
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        private readonly string _uriString;

        private Uri(string uriString)
        {
            _uriString = uriString;
        }

        public static Uri Parse(string uriString) => new Uri(uriString ?? throw new ArgumentNullException(nameof(uriString)));

        public override string ToString() => _uriString;
    }
}

namespace Android.Animation
{
    public interface ITimeInterpolator
    {
        float GetInterpolation(float input);
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    public class AccelerateDecelerateInterpolator : Java.Lang.Object, IInterpolator
    {
        public float GetInterpolation(float input) => (float) (Math.Cos((input + 1) * Math.PI) / 2.0) + 0.5f;
    }

    /// <summary>Animations take no time here: started, they apply their end state and end at once.</summary>
    public abstract class Animation : Java.Lang.Object
    {
        public virtual long Duration { get; set; }

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run(View view)
        {
            ApplyEnd(view);
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs());
        }

        protected abstract void ApplyEnd(View view);

        public class AnimationEndEventArgs : EventArgs
        {
        }
    }

    /// <summary>Moves the view's drawing; a view animation leaves the view's own position unchanged.</summary>
    public class TranslateAnimation : Animation
    {
        public TranslateAnimation(float fromXDelta, float toXDelta, float fromYDelta, float toYDelta)
        {
            FromXDelta = fromXDelta;
            ToXDelta = toXDelta;
            FromYDelta = fromYDelta;
            ToYDelta = toYDelta;
        }

        public float FromXDelta { get; }
        public float ToXDelta { get; }
        public float FromYDelta { get; }
        public float ToYDelta { get; }

        protected override void ApplyEnd(View view)
        {
        }
    }
}
