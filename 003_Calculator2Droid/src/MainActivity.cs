/*
 * The single Android activity hosts the calculators and the secondary pages, and is itself the
 * navigator that the shared orchestrators drive. OnCreate sets up the layout and drawer, registers
 * dependencies, subscribes to title bar and main menu view models, and then has the app
 * orchestrator choose the first calculator. Calculators are shown by replacing the fragment in the
 * calculator container and are recorded on a stack that GoBack pops. Products, settings, about and
 * history are overlay views inflated from stubs on first use and opened or closed over the
 * calculator. Every Rx subscription made here is disposed in OnDestroy along with the
 * orchestrators.
 */
namespace Calculator2.Droid
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reactive.Disposables;
    using System.Reactive.Linq;
    using System.Threading.Tasks;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Content.Res;
    using Android.OS;
    using Android.Views;
    using AndroidX.AppCompat.App;
    using AndroidX.AppCompat.Widget;
    using AndroidX.Core.View;
    using AndroidX.DrawerLayout.Widget;
    using AndroidX.Fragment.App;
    using Calculator2.Common;
    using Calculator2.Core;
    using Calculator2.Core.Scientific;
    using Calculator2.Domain;
    using Calculator2.Domain.Calculator;
    using Calculator2.Domain.Navigation;
    using Calculator2.Domain.Resources;
    using Calculator2.Droid.Infrastructure.Products;
    using Calculator2.Droid.Views;
    using Calculator2.Droid.Views.AboutPage;
    using Calculator2.Droid.Views.HistoryPage;
    using Calculator2.Droid.Views.MainPage.Calculators.Basic;
    using Calculator2.Droid.Views.MainPage.Calculators.Currency;
    using Calculator2.Droid.Views.MainPage.Calculators.Financial;
    using Calculator2.Droid.Views.MainPage.Calculators.Programmer;
    using Calculator2.Droid.Views.MainPage.Calculators.Scientific;
    using Calculator2.Droid.Views.MainPage.Calculators.Units;
    using Calculator2.Droid.Views.ProductsPage;
    using Calculator2.Droid.Views.ProgressIndicator;
    using Calculator2.Droid.Views.Resources;
    using Calculator2.Droid.Views.SettingsPage;
    using Calculator2.Views;
    using Calculator2.Views.AboutPage;
    using Calculator2.Views.HistoryPage;
    using Calculator2.Views.MainPage;
    using Calculator2.Views.MainPage.MainMenu;
    using Calculator2.Views.MainPage.TitleBar;
    using Calculator2.Views.Navigation;
    using Calculator2.Views.ProductsPage;
    using Calculator2.Views.SettingsPage;
    using Google.Android.Material.AppBar;
    using Google.Android.Material.Navigation;
    using Microsoft.AppCenter;
    using Microsoft.AppCenter.Analytics;
    using Microsoft.AppCenter.Crashes;
    using Fragment = AndroidX.Fragment.App.Fragment;

    /// <summary>
    /// Orientation and screen size changes do not recreate the activity; OnConfigurationChanged
    /// runs instead and rebuilds the current calculator fragment.
    /// </summary>
    [Activity(
        Label = "@string/ApplicationName",
        MainLauncher = true,
        Icon = "@mipmap/ic_launcher",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public sealed class MainActivity : AppCompatActivity, INavigator
    {
        /// <summary>
        /// Wait between closing the drawer and acting on the chosen item, so the close animation
        /// plays before the calculator changes.
        /// </summary>
        private const int NavigationAnimateOutDurationInMilliseconds = 300;

        /// <summary>
        /// Factories rather than instances, so each sync builds a fresh fragment; a calculator with
        /// no entry here makes the lookup in SyncCalculatorFragmentWithCalculatorViewModel throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<Domain.Calculator.Calculator, Func<Fragment>> CalculatorViewModelToFragmentDictionary = new Dictionary<Domain.Calculator.Calculator, Func<Fragment>>
        {
            [Domain.Calculator.Calculator.Basic] = () => new BasicCalculatorFragment(),
            [Domain.Calculator.Calculator.Financial] = () => new FinancialCalculatorFragment(),
            [Domain.Calculator.Calculator.Programmer] = () => new ProgrammerCalculatorFragment(),
            [Domain.Calculator.Calculator.Scientific] = () => new ScientificCalculatorFragment(),
            [Domain.Calculator.Calculator.Currency] = () => new CurrencyConverterFragment(),
            [Domain.Calculator.Calculator.Units] = () => new UnitConverterFragment()
        };

        /// <summary>
        /// Calculators in the order they were shown, with the current one on top; GoBack pops the
        /// top and shows the new top, so it needs at least two entries to reach an earlier
        /// calculator.
        /// </summary>
        private readonly Stack<Domain.Calculator.Calculator> _calculators = new Stack<Domain.Calculator.Calculator>();

        private AboutView _aboutView;
        /// <summary>
        /// Null until OnCreateOptionsMenu runs, which is why the title bar subscriptions use a null
        /// check and OnCreateOptionsMenu applies the current values itself.
        /// </summary>
        private IMenu _actionBarMenu;
        private AppOrchestrator _appOrchestrator;
        private DrawerLayout _drawerLayout;
        private ActionBarDrawerToggle _drawerToggle;
        private HistoryView _historyView;
        private MainPageOrchestrator _mainPageOrchestrator;
        private MainPageViewModel _mainPageViewModel;
        private NavigationView _navigationView;
        private AndroidProductLicenceService _productLicenceService;
        private ProductsView _productsView;
        private SettingsView _settingsView;
        private CompositeDisposable _subscriptions;
        /// <summary>
        /// Holds only the subscription of the most recent angle mode popup, and is disposed in
        /// OnDestroy.
        /// </summary>
        private readonly SerialDisposable _angleModePopupSubscription = new SerialDisposable();
        private TitleBarViewModel _titleBarViewModel;
        /// <summary>
        /// The calculator currently shown, kept so OnConfigurationChanged can rebuild the same one.
        /// </summary>
        private Domain.Calculator.Calculator _calculator;

        internal ProgressIndicatorView ProgressIndicatorView { get; private set; }

        /// <summary>
        /// Pages each resolve their orchestrator's view model, make sure their view exists, bind it
        /// and open it over the calculator; calculator pages replace the fragment first and then
        /// push onto the stack.
        /// </summary>
        public void NavigateTo(Page page)
        {
            switch (page)
            {
                case Page.Products:
                    var productsPageViewModel = Singleton.Current.Resolve<ProductsPageOrchestrator>().ViewModel;

                    // The field stays null until the stub is inflated, so inflating has to come
                    // before BindTo.
                    InflateProductsView();
                    _productsView.BindTo(productsPageViewModel);
                    _productsView.IsOpen = true;
                    break;
                case Page.Settings:
                    var settingsPageViewModel = Singleton.Current.Resolve<SettingsPageOrchestrator>().ViewModel;

                    InflateSettingsView();
                    _settingsView.BindTo(settingsPageViewModel);
                    _settingsView.IsOpen = true;
                    break;
                case Page.About:
                    var aboutPageViewModel = Singleton.Current.Resolve<AboutPageOrchestrator>().ViewModel;

                    InflateAboutView();
                    _aboutView.BindTo(aboutPageViewModel);
                    _aboutView.IsOpen = true;
                    break;
                case Page.History:
                    var historyPageViewModel = Singleton.Current.Resolve<HistoryPageOrchestrator>().ViewModel;

                    InflateHistoryView();
                    _historyView.BindTo(historyPageViewModel);
                    _historyView.IsOpen = true;
                    break;
                case Page.Scientific:
                    NavigateToCalculator(Domain.Calculator.Calculator.Scientific);
                    _calculators.Push(Domain.Calculator.Calculator.Scientific);
                    break;
                case Page.Financial:
                    NavigateToCalculator(Domain.Calculator.Calculator.Financial);
                    _calculators.Push(Domain.Calculator.Calculator.Financial);
                    break;
                case Page.Programmer:
                    NavigateToCalculator(Domain.Calculator.Calculator.Programmer);
                    _calculators.Push(Domain.Calculator.Calculator.Programmer);
                    break;
                case Page.Basic:
                    NavigateToCalculator(Domain.Calculator.Calculator.Basic);
                    _calculators.Push(Domain.Calculator.Calculator.Basic);
                    break;
                case Page.Currency:
                    NavigateToCalculator(Domain.Calculator.Calculator.Currency);
                    _calculators.Push(Domain.Calculator.Calculator.Currency);
                    break;
                case Page.Units:
                    NavigateToCalculator(Domain.Calculator.Calculator.Units);
                    _calculators.Push(Domain.Calculator.Calculator.Units);
                    break;
                default:
                    // Page values with no case here throw rather than being ignored.
                    throw new ArgumentOutOfRangeException(nameof(page), page, null);
            }
        }

        /// <summary>
        /// Inflating a ViewStub removes it from the hierarchy, so a second Inflate would find no
        /// stub; the field check makes repeat calls do nothing.
        /// </summary>
        private void InflateProductsView()
        {
            if (_productsView != null) { return; }

            // Only the managed wrapper of the stub is disposed; the inflated view is looked up
            // afresh by its own id.
            using (var viewStub = FindViewById<ViewStub>(Resource.Id.productsViewStub))
            {
                viewStub.Inflate();

                _productsView = FindViewById<ProductsView>(Resource.Id.productsView);
            }
        }

        private void InflateSettingsView()
        {
            if (_settingsView != null) { return; }

            using (var viewStub = FindViewById<ViewStub>(Resource.Id.settingsViewStub))
            {
                viewStub.Inflate();

                _settingsView = FindViewById<SettingsView>(Resource.Id.settingsView);
            }
        }

        private void InflateAboutView()
        {
            if (_aboutView != null) { return; }

            using (var viewStub = FindViewById<ViewStub>(Resource.Id.aboutViewStub))
            {
                viewStub.Inflate();

                _aboutView = FindViewById<AboutView>(Resource.Id.aboutView);
            }
        }

        private void InflateHistoryView()
        {
            if (_historyView != null) { return; }

            using (var viewStub = FindViewById<ViewStub>(Resource.Id.historyViewStub))
            {
                viewStub.Inflate();

                _historyView = FindViewById<HistoryView>(Resource.Id.historyView);
            }
        }

        /// <summary>
        /// Closes at most one thing per call, checking overlays in a fixed order: products,
        /// settings, about, then history. A calculator is popped only when none of them is open.
        /// </summary>
        public void GoBack()
        {
            if (_productsView != null && _productsView.IsOpen)
            {
                _productsView.IsOpen = false;
                return;
            }

            if (_settingsView != null && _settingsView.IsOpen)
            {
                _settingsView.IsOpen = false;
                return;
            }

            if (_aboutView != null && _aboutView.IsOpen)
            {
                _aboutView.IsOpen = false;
                return;
            }

            if (_historyView != null && _historyView.IsOpen)
            {
                _historyView.IsOpen = false;
                return;
            }

            // Example: with Basic pushed before Scientific, this pop removes Scientific and the
            // Peek below brings Basic back.
            _calculators.Pop();

            // The calculator shown is kept, so a configuration change recreates this one.
            _calculator = _calculators.Peek();
            SyncCalculatorFragmentWithCalculatorViewModel(_calculator);
        }

        /// <summary>
        /// Order matters here: layout before view lookups, dependency registration before any
        /// Resolve, and subscriptions before the initial navigation.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            AppCenter.Start(
                "<app-center-app-secret>",
                typeof(Analytics), typeof(Crashes));

            SetContentView(Resource.Layout.activity_main);

            _drawerLayout = FindViewById<DrawerLayout>(Resource.Id.drawerLayout);
            _navigationView = FindViewById<NavigationView>(Resource.Id.navigationView);
            var toolbar = FindViewById<MaterialToolbar>(Resource.Id.toolbar);
            ProgressIndicatorView = FindViewById<ProgressIndicatorView>(Resource.Id.progressIndicatorView);

            // The toggle links the toolbar's home icon to the drawer; as a drawer listener it
            // updates the icon while the drawer slides.
            _drawerToggle = new ActionBarDrawerToggle(this, _drawerLayout, toolbar, Resource.String.NavigationDrawerOpen, Resource.String.NavigationDrawerClose);
            _drawerLayout.AddDrawerListener(_drawerToggle);

            SetSupportActionBar(toolbar);

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            _productLicenceService = new AndroidProductLicenceService(new InAppBillingPurchaseVerifier());

            // Registration has to happen before the orchestrators below are resolved from the same
            // container.
            AndroidDependencyRegistrar.RegisterAll(Singleton.Current, this, this, _productLicenceService);

            _appOrchestrator = new AppOrchestrator(string.Empty, Singleton.Current.Container);

            _mainPageOrchestrator = Singleton.Current.Resolve<MainPageOrchestrator>();
            var mainPageViewModel = _mainPageViewModel = _mainPageOrchestrator.ViewModel;

            _titleBarViewModel = mainPageViewModel.TitleBarViewModel;
            // First throws InvalidOperationException if no menu item's Identifier equals the enum
            // name, such as "Financial".
            var mainMenuItemViewModels = mainPageViewModel.MainMenuViewModel.ItemViewModels.OfType<MainMenuItemViewModel>().ToList();
            var financialMenuItemViewModel = mainMenuItemViewModels.First(x => x.Identifier == Domain.Calculator.Calculator.Financial.ToString());
            var currencyMenuItemViewModel = mainMenuItemViewModels.First(x => x.Identifier == Domain.Calculator.Calculator.Currency.ToString());
            var titleBarViewModelObservable = _titleBarViewModel.ObserveProperties();
            // Only these six localised short names are written to the action bar title; any other
            // title the view model sets is ignored here.
            var localisedTitles = new[]
            {
                AndroidResourceLoader.GetLocalisedString(ResourceKey.CalculatorShortNameScientific.ToString()),
                AndroidResourceLoader.GetLocalisedString(ResourceKey.CalculatorShortNameFinancial.ToString()),
                AndroidResourceLoader.GetLocalisedString(ResourceKey.CalculatorShortNameProgrammer.ToString()),
                AndroidResourceLoader.GetLocalisedString(ResourceKey.CalculatorShortNameBasic.ToString()),
                AndroidResourceLoader.GetLocalisedString(ResourceKey.ConverterShortNameCurrency.ToString()),
                AndroidResourceLoader.GetLocalisedString(ResourceKey.ConverterShortNameUnits.ToString())
            };

            // SelectDistinct passes only changed values, so each subscription updates the action
            // bar or drawer just when its property actually changes.
            _subscriptions = new CompositeDisposable
            {
                titleBarViewModelObservable
                    .SelectDistinct(vm => vm.Title)
                    .Where(title => localisedTitles.Contains(title))
                    .Subscribe(title => SupportActionBar.Title = title),
                titleBarViewModelObservable
                    .SelectDistinct(vm => vm.IsUpdateRatesButtonVisible)
                    .Subscribe(visible => _actionBarMenu?.SetGroupVisible(Resource.Id.UpdateRatesGroup, visible)),
                titleBarViewModelObservable
                    .SelectDistinct(vm => vm.IsAngleModeButtonVisible)
                    .Subscribe(visible => _actionBarMenu?.SetGroupVisible(Resource.Id.AngleModeGroup, visible)),
                titleBarViewModelObservable
                    .SelectDistinct(vm => vm.AngleMode)
                    .Subscribe(angleMode =>
                    {
                        // Angle mode changes arriving before the options menu exists are skipped
                        // here and applied once OnCreateOptionsMenu runs.
                        if (_actionBarMenu != null)
                        {
                            UpdateAngleModeButton(_actionBarMenu, angleMode);
                        }
                    }),
                financialMenuItemViewModel
                    .ObserveProperties()
                    .SelectDistinct(x => x.IsLocked)
                    .Subscribe(UpdateFinancialMenuItemIcon),
                currencyMenuItemViewModel
                    .ObserveProperties()
                    .SelectDistinct(x => x.IsLocked)
                    .Subscribe(UpdateCurrencyMenuItemIcon),
                _navigationView
                    .ObserveNavigationItemSelected()
                    .Subscribe(async e =>
                    {
                        ToggleDrawer();

                        // The entry name of the tapped item's id gives the identifier; for example
                        // "NavigationItemCurrency" becomes "Currency", which matches a menu item
                        // Identifier.
                        string resourceName = Resources.GetResourceEntryName(e.MenuItem.ItemId);
                        string selectedId = resourceName.Replace("NavigationItem", string.Empty);

                        MainMenuViewModel mainMenuViewModel = mainPageViewModel.MainMenuViewModel;

                        // The handler is an async lambda, so the delay keeps the UI thread free
                        // while the drawer closes.
                        await Task.Delay(NavigationAnimateOutDurationInMilliseconds);

                        mainMenuViewModel.ExecuteItemSelected(selectedId);
                    })
            };

            // Called after the subscriptions exist, so any title or visibility changes it causes
            // reach the action bar and drawer.
            _appOrchestrator.NavigateToInitialCalculator();
            _appOrchestrator.LoadData();
        }

        private void NavigateToCalculator(Domain.Calculator.Calculator calculator)
        {
            // The history view is unbound before switching calculators, so it does not stay bound
            // to the previous calculator's history while closed.
            _historyView?.Unbind();

            // Stored before the fragment is replaced, so a later configuration change rebuilds
            // this calculator.
            _calculator = calculator;

            SyncCalculatorFragmentWithCalculatorViewModel(calculator);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Brings the drawer toggle's icon into line with whether the drawer is open.
            _drawerToggle?.SyncState();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Disposing the subscriptions stops view model changes from reaching the action bar,
            // menus and drawer of the destroyed activity.
            _subscriptions?.Dispose();
            _angleModePopupSubscription.Dispose();
            _mainPageOrchestrator?.Dispose();
            _appOrchestrator?.Dispose();
        }

        public override void OnConfigurationChanged(Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // With the activity kept alive, the fragment is rebuilt so the calculator lays itself
            // out again for the new orientation or size.
            SyncCalculatorFragmentWithCalculatorViewModel(_calculator);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Results of activities the licence service starts come back here and are passed on to
            // it.
            _productLicenceService.HandleActivityResult(requestCode, resultCode, data);
        }

        /// <summary>
        /// The menu may be created after the view model has set its values, so current visibility
        /// and angle mode are applied now; both groups stay hidden while the view model is null.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            _actionBarMenu = menu;

            MenuInflater.Inflate(Resource.Menu.menu_main, menu);
            menu.SetGroupVisible(Resource.Id.UpdateRatesGroup, _titleBarViewModel?.IsUpdateRatesButtonVisible ?? false);
            menu.SetGroupVisible(Resource.Id.AngleModeGroup, _titleBarViewModel?.IsAngleModeButtonVisible ?? false);

            if (_titleBarViewModel != null)
            {
                UpdateAngleModeButton(menu, _titleBarViewModel.AngleMode);
            }

            return true;
        }

        private void UpdateAngleModeButton(IMenu menu, AngleMode angleMode)
        {
            // The resource key comes from the enum name, so AngleMode.Radians looks up
            // "AngleModeComboBoxItemRadians".
            var mode = AndroidResourceLoader.GetLocalisedString($"AngleModeComboBoxItem{angleMode}");

            menu.FindItem(Resource.Id.angleMode).SetTitle(mode);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case Resource.Id.historyList:
                    _titleBarViewModel.OpenHistoryCommand.Execute(null);
                    break;
                case Resource.Id.updateRates:
                    _titleBarViewModel.UpdateRatesCommand.Execute(null);
                    break;
                case Resource.Id.angleMode:
                    // The popup is anchored to the action bar item's own view, found by the item's
                    // id.
                    var popup = new PopupMenu(this, FindViewById(item.ItemId));
                    popup.MenuInflater.Inflate(Resource.Menu.angle_mode, popup.Menu);
                    // Each tap on the angle mode item creates a new popup, whose subscription
                    // replaces and releases the one of the popup before it.
                    _angleModePopupSubscription.Disposable =
                        popup.ObservePopupMenuItemClick()
                            .Subscribe(e =>
                            {
                                switch (e.Item.ItemId)
                                {
                                    case Resource.Id.angleModeDegrees:
                                        _titleBarViewModel.OnSetAngleMode(AngleMode.Degrees);
                                        break;
                                    case Resource.Id.angleModeGradians:
                                        _titleBarViewModel.OnSetAngleMode(AngleMode.Gradians);
                                        break;
                                    case Resource.Id.angleModeRadians:
                                        _titleBarViewModel.OnSetAngleMode(AngleMode.Radians);
                                        break;
                                }
                            });

                    popup.Show();
                    break;
                // Other items, such as the home button, open or close the drawer; every item is
                // reported as handled.
                default:
                    ToggleDrawer();
                    break;
            }

            return true;
        }

        /// <summary>
        /// The focused view (such as a rate's text field) takes a key first; a typed character
        /// that nothing takes goes to the calculator on key down. Backspace and Escape type no
        /// character, so they go as the arrows that stand for Backspace and Clear.
        /// </summary>
        public override bool DispatchKeyEvent(KeyEvent e)
        {
            var handled = base.DispatchKeyEvent(e);
            // Del and Escape have no character, so they are given the arrows explicitly; other
            // keys use UnicodeChar, which is 0 for keys that type nothing, such as Shift.
            var key = e.KeyCode == Keycode.Del ? '←' : e.KeyCode == Keycode.Escape ? '→' : (char) e.UnicodeChar;
            // Only key down events go to the calculator, so one press is entered once; key up and
            // characterless keys return the base result.
            if (handled || e.Action != KeyEventActions.Down || key == 0)
            {
                return handled;
            }

            _mainPageViewModel.OnKeyEnter(key);
            return true;
        }

        /// <summary>
        /// Back closes an open drawer first, then lets the app orchestrator close an overlay or
        /// earlier page; only when it reports unhandled does the default back behaviour run.
        /// </summary>
        public override void OnBackPressed()
        {
            if (_drawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                _drawerLayout.CloseDrawers();
                return;
            }

            OnBackRequested(out bool handled);

            if (!handled)
            {
                base.OnBackPressed();
            }
        }

        private void ToggleDrawer()
        {
            if (_drawerLayout.IsDrawerOpen(GravityCompat.Start))
            {
                _drawerLayout.CloseDrawers();
                return;
            }

            _drawerLayout.OpenDrawer(GravityCompat.Start);
        }

        /// <summary>
        /// Shows a lock icon in place of the currency icon while the currency converter is locked.
        /// </summary>
        private void UpdateCurrencyMenuItemIcon(bool locked)
        {
            var menuItem = _navigationView.Menu.FindItem(Resource.Id.NavigationItemCurrency);
            var icon = locked ? Resource.Drawable.ic_lock : Resource.Drawable.currency;

            menuItem.SetIcon(icon);
        }

        /// <summary>
        /// Shows a lock icon in place of the financial icon while the financial calculator is
        /// locked.
        /// </summary>
        private void UpdateFinancialMenuItemIcon(bool locked)
        {
            var menuItem = _navigationView.Menu.FindItem(Resource.Id.NavigationItemFinancial);
            var icon = locked ? Resource.Drawable.ic_lock : Resource.Drawable.financial;

            menuItem.SetIcon(icon);
        }

        private void OnBackRequested(out bool handled)
        {
            _appOrchestrator.BackRequested(out handled);
        }

        /// <summary>
        /// A new fragment is created on every call, even when the same calculator is already shown,
        /// so its view is rebuilt from scratch.
        /// </summary>
        private void SyncCalculatorFragmentWithCalculatorViewModel(Domain.Calculator.Calculator calculator)
        {
            var fragment = CalculatorViewModelToFragmentDictionary[calculator]();

            // CommitAllowingStateLoss lets the replacement go through after the activity state has
            // been saved, where Commit would throw IllegalStateException.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.calculatorView, fragment).CommitAllowingStateLoss();
        }
    }
}
