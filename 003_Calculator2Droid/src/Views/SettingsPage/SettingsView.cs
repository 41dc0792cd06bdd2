/*
 * Binds the settings page to a view model in both directions each time the page opens. In one
 * direction, each view model property is watched with SelectDistinct, and its value sets a
 * button's selected or enabled state, a view's visibility or a text. In the other, button taps
 * call the view model's Change methods with a value worked out from the view model's current
 * value, not from the button's state. The two dictionaries keyed by button id serve both
 * directions: they build the theme and number format button lists and turn a tapped button's id
 * back into its value. All subscriptions go into one composite, which the next BindTo or Dispose
 * releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Core;
using Calculator2.Domain.Preferences;
using Calculator2.Views.SettingsPage;

namespace Calculator2.Droid.Views.SettingsPage
{
    /// <summary>
    /// Settings page. Options with several values have a button per value, with the current one
    /// selected; on/off options have one toggle button, selected while on; decimal places have a
    /// decrease and an increase button. The theme is a personalisation setting, so its buttons
    /// are enabled only once a product has been bought.
    /// </summary>
    internal sealed class SettingsView : PageView
    {
        /// <summary>
        /// The theme button list is built from these keys in FindViews, so every lookup by
        /// button.Id in BindTo finds an entry. A new theme needs an entry here and a button with
        /// that id in the layout.
        /// </summary>
        private static readonly Dictionary<int, Theme> ThemesByButtonId = new Dictionary<int, Theme>
        {
            [Resource.Id.themeSystemButton] = Theme.System,
            [Resource.Id.themeDarkButton] = Theme.Dark,
            [Resource.Id.themeLightButton] = Theme.Light
        };

        /// <summary>
        /// Each entry maps a button to a value. For example, a tap on numberFormatScientificButton
        /// calls ChangeNumberFormat(Scientific). When the view model reports that value, the
        /// NumberFormat subscription selects that button and clears the other three.
        /// </summary>
        private static readonly Dictionary<int, NumberFormat> NumberFormatsByButtonId = new Dictionary<int, NumberFormat>
        {
            [Resource.Id.numberFormatAutomaticButton] = NumberFormat.Automatic,
            [Resource.Id.numberFormatFixedPointButton] = NumberFormat.FixedPoint,
            [Resource.Id.numberFormatScientificButton] = NumberFormat.Scientific,
            [Resource.Id.numberFormatEngineeringButton] = NumberFormat.Engineering
        };

        /// <summary>
        /// Found last in FindViews, so this field also marks whether the child views have been
        /// looked up.
        /// </summary>
        private Button _closeButton;
        /// <summary>
        /// A container whose visibility shows or hides the general decimal place controls together.
        /// </summary>
        private View _decimalPlacesControls;
        private Button _decreaseDecimalPlacesButton;
        private Button _decreaseFinancialDecimalPlacesButton;
        private Button _digitGroupingButton;
        private TextView _financialNumberFormatExampleTextView;
        private TextView _financialNumberOfDecimalPlacesTextView;
        private Button _financialRemoveTrailingZerosButton;
        private TextView _generalNumberFormatExampleTextView;
        private Button _increaseDecimalPlacesButton;
        private Button _increaseFinancialDecimalPlacesButton;
        private List<Button> _numberFormatButtons;
        private TextView _numberOfDecimalPlacesTextView;
        private Button _operatorPrecedenceButton;
        private TextView _operatorPrecedenceExampleTextView;
        private Button _removeTrailingZerosButton;
        private TextView _scientificNumberFormatExampleTextView;
        /// <summary>
        /// Holds the subscriptions of the current binding only.
        /// </summary>
        private IDisposable _subscriptions;
        private List<Button> _themeButtons;
        private TextView _themeChangeMessageTextView;

        public SettingsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// MainActivity binds a new view model on every opening, so the previous bindings are
        /// dropped first.
        /// </summary>
        public void BindTo(SettingsPageViewModel viewModel)
        {
            // The old subscriptions capture the previous view model. Without this, a tap would
            // change settings through every view model bound so far.
            _subscriptions?.Dispose();

            if (_closeButton == null)
            {
                FindViews();
            }

            // Every property subscription below shares this one stream of property changes.
            var vm = viewModel.ObserveProperties();

            // Each toggle sends the opposite of the view model's current value. For example, with
            // precedence on, a tap calls ChangeOperatorPrecedence(false); the button's selected
            // state follows only when the view model reports the change. The decrease buttons
            // clamp at zero: at 0 places, Math.Max(0, -1) sends 0 again, and at 3 places it sends
            // 2. Each theme and format button is selected when its mapped value equals the current
            // one.
            var subscriptions = new CompositeDisposable
            {
                vm.SelectDistinct(v => v.Theme).Subscribe(theme =>
                    _themeButtons.ForEach(button => button.Selected = ThemesByButtonId[button.Id] == theme)),
                vm.SelectDistinct(v => v.ArePersonalisationSettingsEnabled).Subscribe(enabled =>
                    _themeButtons.ForEach(button => button.Enabled = enabled)),
                vm.SelectDistinct(v => v.IsThemeChangeMessageVisible).Subscribe(visible => _themeChangeMessageTextView.SetVisibility(visible)),
                vm.SelectDistinct(v => v.IsOperatorPrecedenceOn).Subscribe(on => _operatorPrecedenceButton.Selected = on),
                vm.SelectDistinct(v => v.OperatorPrecedenceExample).Subscribe(text => _operatorPrecedenceExampleTextView.Text = text),
                vm.SelectDistinct(v => v.IsDigitGroupingOn).Subscribe(on => _digitGroupingButton.Selected = on),
                vm.SelectDistinct(v => v.GeneralNumberFormatExample).Subscribe(text => _generalNumberFormatExampleTextView.Text = text),
                vm.SelectDistinct(v => v.NumberFormat).Subscribe(numberFormat =>
                    _numberFormatButtons.ForEach(button => button.Selected = NumberFormatsByButtonId[button.Id] == numberFormat)),
                vm.SelectDistinct(v => v.AreDecimalPlacesControlsVisible).Subscribe(visible => _decimalPlacesControls.SetVisibility(visible)),
                vm.SelectDistinct(v => v.NumberOfDecimalPlaces).Subscribe(places => _numberOfDecimalPlacesTextView.Text = places.ToString()),
                vm.SelectDistinct(v => v.RemoveTrailingZeros).Subscribe(on => _removeTrailingZerosButton.Selected = on),
                vm.SelectDistinct(v => v.ScientificNumberFormatExample).Subscribe(text => _scientificNumberFormatExampleTextView.Text = text),
                vm.SelectDistinct(v => v.FinancialNumberOfDecimalPlaces).Subscribe(places => _financialNumberOfDecimalPlacesTextView.Text = places.ToString()),
                vm.SelectDistinct(v => v.FinancialRemoveTrailingZeros).Subscribe(on => _financialRemoveTrailingZerosButton.Selected = on),
                vm.SelectDistinct(v => v.FinancialNumberFormatExample).Subscribe(text => _financialNumberFormatExampleTextView.Text = text),
                _operatorPrecedenceButton.ObserveClick().Subscribe(_ => viewModel.ChangeOperatorPrecedence(!viewModel.IsOperatorPrecedenceOn)),
                _digitGroupingButton.ObserveClick().Subscribe(_ => viewModel.ChangeDigitGrouping(!viewModel.IsDigitGroupingOn)),
                _removeTrailingZerosButton.ObserveClick().Subscribe(_ => viewModel.ChangeRemoveTrailingZeros(!viewModel.RemoveTrailingZeros)),
                _financialRemoveTrailingZerosButton.ObserveClick().Subscribe(_ => viewModel.ChangeFinancialRemoveTrailingZeros(!viewModel.FinancialRemoveTrailingZeros)),
                // Decimal places do not go below zero.
                _decreaseDecimalPlacesButton.ObserveClick().Subscribe(_ => viewModel.ChangeNumberOfDecimalPlaces(Math.Max(0, viewModel.NumberOfDecimalPlaces - 1))),
                _increaseDecimalPlacesButton.ObserveClick().Subscribe(_ => viewModel.ChangeNumberOfDecimalPlaces(viewModel.NumberOfDecimalPlaces + 1)),
                _decreaseFinancialDecimalPlacesButton.ObserveClick().Subscribe(_ => viewModel.ChangeFinancialNumberOfDecimalPlaces(Math.Max(0, viewModel.FinancialNumberOfDecimalPlaces - 1))),
                _increaseFinancialDecimalPlacesButton.ObserveClick().Subscribe(_ => viewModel.ChangeFinancialNumberOfDecimalPlaces(viewModel.FinancialNumberOfDecimalPlaces + 1)),
                _closeButton.ObserveClick().Subscribe(_ => viewModel.OnClose())
            };

            // The click stream yields the tapped button, whose id selects the theme to apply.
            foreach (var themeButton in _themeButtons)
            {
                // A disabled button takes no tap, so the theme stays locked until a purchase.
                subscriptions.Add(themeButton.ObserveClick()
                    .Where(button => button.Enabled)
                    .Subscribe(button => viewModel.ChangeTheme(ThemesByButtonId[button.Id])));
            }

            // Number format buttons have no enabled check, so a tap on any of them changes the
            // format.
            foreach (var numberFormatButton in _numberFormatButtons)
            {
                subscriptions.Add(numberFormatButton.ObserveClick()
                    .Subscribe(button => viewModel.ChangeNumberFormat(NumberFormatsByButtonId[button.Id])));
            }

            // The field is assigned only after the loops, so it holds the full set that the next
            // BindTo or Dispose must release.
            _subscriptions = subscriptions;
        }

        /// <summary>
        /// Runs once per view, on the first BindTo, because the children exist only after the
        /// page's layout has been inflated.
        /// </summary>
        private void FindViews()
        {
            // The buttons are built from the dictionary keys, so the list and the map always cover
            // the same ids.
            _themeButtons = ThemesByButtonId.Keys.Select(id => FindViewById<Button>(id)).ToList();
            _themeChangeMessageTextView = FindViewById<TextView>(Resource.Id.themeChangeMessageTextView);
            _operatorPrecedenceButton = FindViewById<Button>(Resource.Id.operatorPrecedenceButton);
            _operatorPrecedenceExampleTextView = FindViewById<TextView>(Resource.Id.operatorPrecedenceExampleTextView);
            _digitGroupingButton = FindViewById<Button>(Resource.Id.digitGroupingButton);
            _generalNumberFormatExampleTextView = FindViewById<TextView>(Resource.Id.generalNumberFormatExampleTextView);
            // Built the same way as the theme buttons, so every button here has a number format
            // entry.
            _numberFormatButtons = NumberFormatsByButtonId.Keys.Select(id => FindViewById<Button>(id)).ToList();
            _decimalPlacesControls = FindViewById(Resource.Id.decimalPlacesControls);
            _decreaseDecimalPlacesButton = FindViewById<Button>(Resource.Id.decreaseDecimalPlacesButton);
            _numberOfDecimalPlacesTextView = FindViewById<TextView>(Resource.Id.numberOfDecimalPlacesTextView);
            _increaseDecimalPlacesButton = FindViewById<Button>(Resource.Id.increaseDecimalPlacesButton);
            _removeTrailingZerosButton = FindViewById<Button>(Resource.Id.removeTrailingZerosButton);
            _scientificNumberFormatExampleTextView = FindViewById<TextView>(Resource.Id.scientificNumberFormatExampleTextView);
            _decreaseFinancialDecimalPlacesButton = FindViewById<Button>(Resource.Id.decreaseFinancialDecimalPlacesButton);
            _financialNumberOfDecimalPlacesTextView = FindViewById<TextView>(Resource.Id.financialNumberOfDecimalPlacesTextView);
            _increaseFinancialDecimalPlacesButton = FindViewById<Button>(Resource.Id.increaseFinancialDecimalPlacesButton);
            _financialRemoveTrailingZerosButton = FindViewById<Button>(Resource.Id.financialRemoveTrailingZerosButton);
            _financialNumberFormatExampleTextView = FindViewById<TextView>(Resource.Id.financialNumberFormatExampleTextView);
            // Looked up last, so a non-null close button means every field above is set.
            _closeButton = FindViewById<Button>(Resource.Id.settingsCloseButton);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The subscriptions are released before the views they listen to. The null checks
                // cover a page that was never bound.
                _subscriptions?.Dispose();
                _themeButtons?.ForEach(button => button.Dispose());
                _numberFormatButtons?.ForEach(button => button.Dispose());
                _themeChangeMessageTextView?.Dispose();
                _operatorPrecedenceButton?.Dispose();
                _operatorPrecedenceExampleTextView?.Dispose();
                _digitGroupingButton?.Dispose();
                _generalNumberFormatExampleTextView?.Dispose();
                _decimalPlacesControls?.Dispose();
                _decreaseDecimalPlacesButton?.Dispose();
                _numberOfDecimalPlacesTextView?.Dispose();
                _increaseDecimalPlacesButton?.Dispose();
                _removeTrailingZerosButton?.Dispose();
                _scientificNumberFormatExampleTextView?.Dispose();
                _decreaseFinancialDecimalPlacesButton?.Dispose();
                _financialNumberOfDecimalPlacesTextView?.Dispose();
                _increaseFinancialDecimalPlacesButton?.Dispose();
                _financialRemoveTrailingZerosButton?.Dispose();
                _financialNumberFormatExampleTextView?.Dispose();
                _closeButton?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
