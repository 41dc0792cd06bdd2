/*
 * Drives the calculator app end to end through the test App harness. Each test builds an App on a
 * start page, may purchase products, runs view model commands, then reads display text, panel
 * state, navigation state or the calls recorded on fakes. No state is shared between tests, and
 * each App sits in a using block so it is disposed. Two tests skip App: one checks UpdateFrom on
 * an ObservableCollection directly, and one feeds actions into the exchange-rate save subscription
 * with a data store whose first save fails.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Calculator2.Common;
using Calculator2.Domain.CalculatorPage;
using Calculator2.Domain.ExchangeRates;
using Calculator2.Domain.Navigation;
using Calculator2.Domain.Products;
using Calculator2.Infrastructure;
using Calculator2.Views.MainPage;
using Calculator2.Views.MainPage.Calculators;
using Calculator2.Views.MainPage.Calculators.Basic;
using Calculator2.Views.MainPage.Calculators.Currency;
using Calculator2.Views.MainPage.Calculators.Financial;
using Calculator2.Views.MainPage.Calculators.Programmer;
using Calculator2.Views.MainPage.Calculators.Scientific;
using Calculator2.Views.MainPage.Calculators.Units;
using Calculator2.Views.Messaging;
using Calculator2.Views.Navigation;
using Flux;
using Xunit;

namespace Calculator2.Tests.Shared
{
    public class AppTests
    {
        /// <summary>
        /// Runs the calculator action command with a key name and returns the display text right
        /// after it, so each assertion sees the effect of exactly one key.
        /// </summary>
        private static string Press(CalculatorViewModel viewModel, string key)
        {
            viewModel.CalculatorActionCommand.Execute(key);
            return viewModel.DisplayViewModel.DisplayText;
        }

        [Fact]
        public void KeyPressOnEachCalculatorReachesItsDisplay()
        {
            // Financial and Currency must be purchased first, because a locked calculator shows a
            // message instead of taking the key, as the locked-calculator test checks.
            using var app = new App("Basic");
            app.Purchase(ProductId.Financial);
            app.Purchase(ProductId.Currency);

            Assert.Equal("7", Press(app.Page<BasicCalculatorOrchestrator>().ViewModel, "Seven"));
            Assert.Equal("7", Press(app.Page<ScientificCalculatorOrchestrator>().ViewModel, "Seven"));
            Assert.Equal("7", Press(app.Page<ProgrammerCalculatorOrchestrator>().ViewModel, "Seven"));
            Assert.Equal("7", Press(app.Page<FinancialCalculatorOrchestrator>().ViewModel, "Seven"));
            // The Currency and Units displays hold more than the digit, so only the end or the
            // start of their text is checked.
            Assert.EndsWith(" 7", Press(app.Page<CurrencyCalculatorOrchestrator>().ViewModel, "Seven"));
            Assert.StartsWith("7 ", Press(app.Page<UnitsCalculatorOrchestrator>().ViewModel, "Seven"));
        }

        [Fact]
        public void PanelsOpenSwitchAndCloseAndBackDismissesThenPops()
        {
            using var app = new App("Basic");
            app.Orchestrator.NavigateToPage("Scientific");
            var viewModel = app.Page<ScientificCalculatorOrchestrator>().ViewModel;

            // Opening Memory and then History replaces the open panel, and running History again
            // while it is shown toggles back to Default.
            viewModel.ChangeVisibleContentCommand.Execute("Memory");
            Assert.Equal(Content.Memory, viewModel.VisibleContent);
            viewModel.ChangeMemoryContent(MemoryContent.Statistics);
            Assert.Equal(MemoryContent.Statistics, viewModel.MemoryContent);
            viewModel.ChangeVisibleContentCommand.Execute("History");
            Assert.Equal(Content.History, viewModel.VisibleContent);
            viewModel.ChangeVisibleContentCommand.Execute("History");
            Assert.Equal(Content.Default, viewModel.VisibleContent);

            viewModel.ChangeVisibleContentCommand.Execute("Constants");
            // Back is handled in layers. The first press only dismisses the open Constants panel
            // and stays on Scientific. The second pops to Basic and calls GoBack on the fake
            // navigator. The third has nothing left to undo, so handled is false.
            app.Orchestrator.BackRequested(out var handled);
            Assert.True(handled);
            Assert.Equal(Content.Default, viewModel.VisibleContent);
            Assert.Equal(Page.Scientific, app.State.CurrentPage());

            app.Orchestrator.BackRequested(out handled);
            Assert.True(handled);
            Assert.Equal(Page.Basic, app.State.CurrentPage());
            Assert.Contains(app.Fake<INavigator>().Calls, call => call.Method == nameof(INavigator.GoBack));

            app.Orchestrator.BackRequested(out handled);
            Assert.False(handled);
        }

        [Fact]
        public void ConverterSidesOpenKeepAndCloseTheirPanel()
        {
            using var app = new App("Units");
            var viewModel = app.Page<UnitsCalculatorOrchestrator>().ViewModel;

            // ConvertFrom opens the Units panel. ConvertTo while that panel is open keeps it open,
            // and a second ConvertTo closes it.
            viewModel.ConvertFromCommand.Execute(null);
            Assert.Equal(Content.Units, viewModel.VisibleContent);
            viewModel.ConvertToCommand.Execute(null);
            Assert.Equal(Content.Units, viewModel.VisibleContent);
            viewModel.ConvertToCommand.Execute(null);
            Assert.Equal(Content.Default, viewModel.VisibleContent);
        }

        [Fact]
        public void LockedCalculatorShowsTheUpgradeMessageUntilPurchased()
        {
            using var app = new App("Basic");
            var messages = app.Fake<IMessageView>().Calls;

            // Clears the recorded message calls, then expects the key to be refused with exactly
            // one message: its first argument is the product id name and its third is a button
            // carrying that label. After the purchase the key reaches the display, and Single
            // still passing shows that no second message was sent.
            void AssertLockedThenOpen(CalculatorViewModel viewModel, ProductId productId)
            {
                messages.Clear();
                Assert.DoesNotContain("7", Press(viewModel, "Seven"));
                var (_, args) = Assert.Single(messages);
                Assert.Equal(productId.ToString(), args[0]);
                Assert.Equal("MessageViewGetMoreFeatures", ((MessageButtonViewModel) args[2]).Label);

                app.Purchase(productId);
                Assert.EndsWith("7", Press(viewModel, "Seven"));
                Assert.Single(messages);
            }

            AssertLockedThenOpen(app.Page<FinancialCalculatorOrchestrator>().ViewModel, ProductId.Financial);
            AssertLockedThenOpen(app.Page<CurrencyCalculatorOrchestrator>().ViewModel, ProductId.Currency);
        }

        [Fact]
        public void AsciiKeysAndTextPackIntoTheProgrammerNumber()
        {
            using var app = new App("Programmer");
            var viewModel = app.Page<ProgrammerCalculatorOrchestrator>().ViewModel;
            var ascii = viewModel.AsciiViewModel;

            // Selecting the "A" key sets the number to its code, 65.
            ascii.AsciiKeyViewModels.Find(key => key.Content == "A").SelectCommand.Execute(null);
            Assert.Equal("65", viewModel.DisplayViewModel.DisplayText);

            // The text packs one byte per character: 'H' is 72 and 'i' is 105, so 72 * 256 + 105 =
            // 18537. The word shown is 8 characters long, with "Hi" at its end.
            ascii.TextChanged("Hi");
            Assert.Equal("18537", viewModel.DisplayViewModel.DisplayText);
            Assert.EndsWith("Hi", ascii.AsciiWord);
            Assert.Equal(8, ascii.AsciiWord.Length);

            var notified = 0;
            ((INotifyPropertyChanged) ascii).PropertyChanged += (_, _) => notified++;
            // Text with a non-ASCII character and text longer than 8 characters leave the number
            // at 18537, yet the two calls together raise two property change notifications.
            ascii.TextChanged("é");
            ascii.TextChanged("ABCDEFGHI");
            Assert.Equal(2, notified);
            Assert.Equal("18537", viewModel.DisplayViewModel.DisplayText);
        }

        [Theory]
        [InlineData("ab", "aba")]
        [InlineData("aba", "ab")]
        public void ListsFollowTheirSourceWhenTheOneItemMoreOrLessIsADuplicate(string target, string source)
        {
            // The target differs from the source by one item that duplicates another, for example
            // "ab" against "aba", and after UpdateFrom it must match the source exactly.
            var collection = new ObservableCollection<char>(target);
            collection.UpdateFrom(source.ToCharArray());
            Assert.Equal(source, new string(collection.ToArray()));
        }

        [Fact]
        public void UpdateRatesCanBeTappedBeforeTheRatesStatusFirstChanges()
        {
            using var app = new App("Currency");
            // The update command must be executable at once, before any change in rates status has
            // been seen.
            Assert.True(app.Page<MainPageOrchestrator>().ViewModel.TitleBarViewModel.UpdateRatesCommand.CanExecute(null));
        }

        [Fact]
        public void FetchedRatesAreStillSavedAfterASaveFails()
        {
            // The Subject stands in for the action stream. SaveExchangeRates returns a function
            // that takes the stream, and its result is disposed when the using ends. The first
            // save throws, so a count of 2 shows that the second fulfilled action is still saved.
            var actions = new Subject<IReduxAction>();
            var dataStore = new FailingFirstSave();
            using (Calculator2.Domain.ExchangeRates.Subscriptions.SaveExchangeRates(dataStore)(actions))
            {
                actions.OnNext(new UpdateExchangeRatesFulfilledAction(TimestampedExchangeRates.Default()));
                actions.OnNext(new UpdateExchangeRatesFulfilledAction(TimestampedExchangeRates.Default()));
            }
            Assert.Equal(2, dataStore.Saves);
        }

        private sealed class FailingFirstSave : IDataStore<TimestampedExchangeRates>
        {
            /// <summary>
            /// Counts the SaveAsync calls.
            /// </summary>
            public int Saves;
            public Task<TimestampedExchangeRates> LoadAsync() => Task.FromResult<TimestampedExchangeRates>(null);
            /// <summary>
            /// The pre-increment makes only the first call return a faulted task, and every later
            /// call completes.
            /// </summary>
            public Task SaveAsync(TimestampedExchangeRates content) => ++Saves == 1 ? Task.FromException(new IOException()) : Task.CompletedTask;
        }
    }
}
