/*
 * Holds one statistics row, exposing its name and number text views as string properties and
 * reporting taps to a callback supplied by the adapter.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace Calculator2.Droid.Views.MainPage.Calculators.Memory
{
    public sealed class StatisticViewHolder : RecyclerView.ViewHolder
    {
        private readonly TextView _nameTextView;
        private readonly TextView _numberTextView;
        private readonly IDisposable _subscription;

        public StatisticViewHolder(View itemView, Action<int> itemClickAction)
            : base(itemView)
        {
            _nameTextView = itemView.FindViewById<TextView>(Resource.Id.statisticNameTextView);
            _numberTextView = itemView.FindViewById<TextView>(Resource.Id.statisticNumberTextView);
            _subscription = itemView.ObserveClick()
                .Subscribe(_ => itemClickAction.Invoke(AdapterPosition));
        }

        public string NameText
        {
            get => _nameTextView.Text;
            set => _nameTextView.Text = value;
        }

        public string NumberText
        {
            get => _numberTextView.Text;
            set => _numberTextView.Text = value;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Ends the click subscription and releases the managed wrappers of both text
                // views.
                _subscription.Dispose();
                _nameTextView.Dispose();
                _numberTextView.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
