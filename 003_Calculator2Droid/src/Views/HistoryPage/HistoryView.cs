using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using Android.Widget;
using Calculator2.Droid.Views.MainPage.Calculators.History;
using Calculator2.Views.HistoryPage;

namespace Calculator2.Droid.Views.HistoryPage
{
    /// <summary>
    /// History page: the current calculator's history list, a delete-all button and a close
    /// button.
    /// </summary>
    internal sealed class HistoryView : PageView
    {
        private Button _closeButton;
        private Button _deleteHistoryButton;
        private FrameLayout _historyListContainer;
        private HistoryListView _historyListView;
        private IDisposable _subscriptions;

        public HistoryView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Each opening brings a new view model. The list is built anew for it, because
        /// HistoryListView.BindTo attaches another swipe helper on every call.
        /// </summary>
        public void BindTo(HistoryPageViewModel viewModel)
        {
            Unbind();

            if (_closeButton == null)
            {
                _historyListContainer = FindViewById<FrameLayout>(Resource.Id.historyListContainer);
                _deleteHistoryButton = FindViewById<Button>(Resource.Id.deleteHistoryButton);
                _closeButton = FindViewById<Button>(Resource.Id.historyCloseButton);
            }

            _historyListView = new HistoryListView(Context, null) { Id = Resource.Id.historyListView };
            _historyListContainer.AddView(_historyListView);
            _historyListView.BindTo(viewModel.HistoryViewModel);

            _subscriptions = new CompositeDisposable
            {
                _deleteHistoryButton.ObserveClick().Subscribe(_ => viewModel.DeleteHistoryCommand.Execute(null)),
                _closeButton.ObserveClick().Subscribe(_ => viewModel.OnClose())
            };
        }

        /// <summary>
        /// Drops the list, with its adapter and swipe callback, and the button subscriptions.
        /// </summary>
        public void Unbind()
        {
            _subscriptions?.Dispose();
            _subscriptions = null;

            if (_historyListView != null)
            {
                _historyListContainer.RemoveView(_historyListView);
                _historyListView.Dispose();
                _historyListView = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Unbind();
                _historyListContainer?.Dispose();
                _deleteHistoryButton?.Dispose();
                _closeButton?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
