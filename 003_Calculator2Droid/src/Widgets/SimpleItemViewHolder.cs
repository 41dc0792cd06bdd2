using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Calculator2.Droid.Views;

namespace Calculator2.Droid.Widgets
{
    /// <summary>
    /// Row holder for a one-line row whose layout is a single TextView; a tap reports the row's
    /// position.
    /// </summary>
    internal sealed class SimpleItemViewHolder : RecyclerView.ViewHolder
    {
        private readonly IDisposable _subscription;
        private readonly TextView _textView;

        public SimpleItemViewHolder(View itemView, Action<int> itemClickAction)
            : base(itemView)
        {
            _textView = (TextView) itemView;
            _subscription = itemView.ObserveClick()
                .Subscribe(_ => itemClickAction(AdapterPosition));
        }

        /// <summary>
        /// A disabled row is drawn greyed, for items that this calculator cannot take.
        /// </summary>
        public bool IsEnabled
        {
            set => _textView.Enabled = value;
        }

        public string Text
        {
            set => _textView.Text = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _subscription.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
