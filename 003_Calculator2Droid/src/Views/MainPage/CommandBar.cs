/*
 * Toolbar holding the memory and favourites commands, shown and hidden by a slide animation.
 * BindTo subscribes to view-model changes: two flags toggle the memory and favourites menu items,
 * and IsVisible drives IsOpen, which runs Open or Close only when the value actually changes. Menu
 * clicks are mapped by id to the matching view-model command. The constructor must inflate the
 * menu before looking up items, and Dispose releases the subscriptions and the six menu item
 * wrappers.
 */
using System;
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using AndroidX.AppCompat.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.CommandBar;
using Google.Android.Material.AppBar;
using static System.ObservableExtensions;
using R = Calculator2.Droid.Resource;

namespace Calculator2.Droid.Views.MainPage
{
    internal sealed class CommandBar : MaterialToolbar
    {
        #region fields

        /// <summary>
        /// Slide length in milliseconds, used for both opening and closing.
        /// </summary>
        private const int CommandBarAnimationDuration = 100;
        private const int CommandBarHeight = 154; //sum of all buttons heights and margins in commandbar.xml    

        private readonly IMenuItem _favouritesAddMenuItem;
        private readonly IMenuItem _favouritesDeleteMenuItem;
        private readonly IMenuItem _memoryDeleteMenuItem;
        private readonly IMenuItem _memoryMinusMenuItem;
        private readonly IMenuItem _memoryPlusMenuItem;
        private readonly IMenuItem _memorySortMenuItem;
        /// <summary>
        /// Starts false, so a first IsVisible of false changes nothing and leaves visibility as the
        /// layout set it, while true starts the opening slide.
        /// </summary>
        private bool _open;
        private IDisposable _subscriptions;
        private CommandBarViewModel _viewModel;

        #endregion

        #region constructor

        public CommandBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Must run before the FindItem calls, which would otherwise find no items.
            InflateMenu(R.Menu.commandbar);
            _memoryPlusMenuItem = Menu.FindItem(R.Id.commandbar_memory_plus);
            _memoryMinusMenuItem = Menu.FindItem(R.Id.commandbar_memory_minus);
            _memorySortMenuItem = Menu.FindItem(R.Id.commandbar_memory_sort);
            _memoryDeleteMenuItem = Menu.FindItem(R.Id.commandbar_memory_delete);
            _favouritesAddMenuItem = Menu.FindItem(R.Id.commandbar_favourites_add);
            _favouritesDeleteMenuItem = Menu.FindItem(R.Id.commandbar_favourites_remove);
        }

        #endregion

        #region properties

        public bool IsOpen
        {
            get => _open;
            set
            {
                // Skipping unchanged values keeps repeated notifications from restarting the
                // slide.
                if (value == _open)
                {
                    return;
                }

                _open = value;
                Show(value);
            }
        }

        #endregion

        #region methods

        private void Open()
        {
            // Made visible first so the slide can be seen; it moves from CommandBarHeight below
            // its place up to where the bar sits.
            Visibility = ViewStates.Visible;
            
            var animation = new TranslateAnimation(0, 0, CommandBarHeight, 0) {Duration = CommandBarAnimationDuration};
            StartAnimation(animation);
        }

        private void Close()
        {
            var animation = new TranslateAnimation(0, 0, 0, CommandBarHeight) {Duration = CommandBarAnimationDuration};

            // The animation only moves the drawing, not the view, so the bar is set to Gone when
            // it ends; otherwise it would reappear in place.
            animation.AnimationEnd += (o, args) => Visibility = ViewStates.Gone;
            
            StartAnimation(animation);
        }

        private void Show(bool open)
        {
            if (open)
            {
                Open();
            }
            else
            {
                Close();
            }
        }

        public void BindTo(CommandBarViewModel viewModel)
        {
            // Kept so the click handler below runs commands on the bound view model.
            _viewModel = viewModel;
            
            // One property-change stream feeds three selectors, each reacting to a single
            // view-model property.
            var viewModelChanged = viewModel.ObserveProperties();
            
            _subscriptions = new CompositeDisposable(
                viewModelChanged
                    .SelectDistinct(vm => vm.AreMemoryCommandsVisible)
                    .Subscribe(value =>
                    {
                        _memoryPlusMenuItem.SetVisible(value);
                        _memoryMinusMenuItem.SetVisible(value);
                        _memorySortMenuItem.SetVisible(value);
                        _memoryDeleteMenuItem.SetVisible(value);
                    }),
                viewModelChanged
                    .SelectDistinct(vm => vm.AreFavouritesCommandsVisible)
                    .Subscribe(value =>
                    {
                        _favouritesAddMenuItem.SetVisible(value);
                        _favouritesDeleteMenuItem.SetVisible(value);
                    }),
                viewModelChanged
                    .SelectDistinct(vm => vm.IsVisible)
                    .Subscribe(value => { IsOpen = value; }),
                //It would be better to not use code behind here on Android for binding the MenuItems to the viewmodel commands, but binding seems overkill right now, because we only have 6 commands.
                this.ObserveMenuItemClick()
                    .Subscribe(
                        e =>
                        {
                            // Ids not listed here are ignored; every command is executed with a
                            // null parameter.
                            switch (e.Item.ItemId)
                            {
                                case R.Id.commandbar_memory_plus:
                                    _viewModel.MemoryPlusCommand.Execute(null);
                                    break;
                                case R.Id.commandbar_memory_minus:
                                    _viewModel.MemoryMinusCommand.Execute(null);
                                    break;
                                case R.Id.commandbar_memory_sort:
                                    _viewModel.SortMemoryCommand.Execute(null);
                                    break;
                                case R.Id.commandbar_memory_delete:
                                    _viewModel.DeleteMemoryCommand.Execute(null);
                                    break;
                                case R.Id.commandbar_favourites_add:
                                    _viewModel.AddFavouriteCommand.Execute(null);
                                    break;
                                case R.Id.commandbar_favourites_remove:
                                    _viewModel.DeleteFavouritesCommand.Execute(null);
                                    break;
                            }
                        })
            );
        }

        #endregion

        #region iBinder

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Null-conditional because the subscriptions exist only after BindTo.
                _subscriptions?.Dispose();
                _favouritesAddMenuItem.Dispose();
                _favouritesDeleteMenuItem.Dispose();
                _memoryDeleteMenuItem.Dispose();
                _memoryMinusMenuItem.Dispose();
                _memoryPlusMenuItem.Dispose();
                _memorySortMenuItem.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
