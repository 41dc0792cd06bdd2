/*
 * Shows sixty-four tappable text cells, numbered 0 to 63, that mirror the bit properties of a
 * BitsViewModel and turn taps into toggle requests for that view model. The constructor inflates
 * the layout and looks up one TextView per index, and BindTo then wires both directions. Values
 * flow from the view model's property stream into each cell's Text, and taps flow from each cell
 * into ToggleBitCommand with the index as a string. Every subscription made in BindTo sits in one
 * composite, so a single Dispose call tears down all bindings before the cells themselves are
 * released.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Calculator2.Common;
using Calculator2.Views.MainPage.Calculators.Programmer;

namespace Calculator2.Droid.Views.MainPage.Calculators.Programmer.Bits
{
    /// <summary>
    /// A FrameLayout whose only job is to host the inflated bit layout and bind it. It keeps no bit
    /// values of its own: the shown text always comes from the view model, and a tap only forwards
    /// an index. It must be constructed before BindTo can be called, because BindTo reads the
    /// TextView fields the constructor fills.
    /// </summary>
    internal sealed class BitsView : FrameLayout
    {
        /// <summary>
        /// One field per bit cell, named by its index. Each field must stay matched to the layout
        /// id bitN, the view model property BitN and the command argument "N". If any of these four
        /// links drifts, for example _bit5Button paired with Resource.Id.bit6, the cell shows one
        /// bit while toggling another.
        /// </summary>
        private readonly TextView _bit0Button;
        /// <summary>
        /// The fields are listed in text order (0, 10, 11, …, 19, 1, 20, …) rather than numeric
        /// order. Nothing in the class depends on that order, so a new field can go anywhere as
        /// long as the constructor, BindTo and Dispose all get matching lines.
        /// </summary>
        private readonly TextView _bit10Button;
        private readonly TextView _bit11Button;
        private readonly TextView _bit12Button;
        private readonly TextView _bit13Button;
        private readonly TextView _bit14Button;
        private readonly TextView _bit15Button;
        private readonly TextView _bit16Button;
        private readonly TextView _bit17Button;
        private readonly TextView _bit18Button;
        private readonly TextView _bit19Button;
        private readonly TextView _bit1Button;
        private readonly TextView _bit20Button;
        private readonly TextView _bit21Button;
        private readonly TextView _bit22Button;
        private readonly TextView _bit23Button;
        private readonly TextView _bit24Button;
        private readonly TextView _bit25Button;
        private readonly TextView _bit26Button;
        private readonly TextView _bit27Button;
        private readonly TextView _bit28Button;
        private readonly TextView _bit29Button;
        private readonly TextView _bit2Button;
        private readonly TextView _bit30Button;
        private readonly TextView _bit31Button;
        private readonly TextView _bit32Button;
        private readonly TextView _bit33Button;
        private readonly TextView _bit34Button;
        private readonly TextView _bit35Button;
        private readonly TextView _bit36Button;
        private readonly TextView _bit37Button;
        private readonly TextView _bit38Button;
        private readonly TextView _bit39Button;
        private readonly TextView _bit3Button;
        private readonly TextView _bit40Button;
        private readonly TextView _bit41Button;
        private readonly TextView _bit42Button;
        private readonly TextView _bit43Button;
        private readonly TextView _bit44Button;
        private readonly TextView _bit45Button;
        private readonly TextView _bit46Button;
        private readonly TextView _bit47Button;
        private readonly TextView _bit48Button;
        private readonly TextView _bit49Button;
        private readonly TextView _bit4Button;
        private readonly TextView _bit50Button;
        private readonly TextView _bit51Button;
        private readonly TextView _bit52Button;
        private readonly TextView _bit53Button;
        private readonly TextView _bit54Button;
        private readonly TextView _bit55Button;
        private readonly TextView _bit56Button;
        private readonly TextView _bit57Button;
        private readonly TextView _bit58Button;
        private readonly TextView _bit59Button;
        private readonly TextView _bit5Button;
        private readonly TextView _bit60Button;
        private readonly TextView _bit61Button;
        private readonly TextView _bit62Button;
        /// <summary>
        /// The highest index is 63, so indices 0 to 63 give sixty-four cells, and every method
        /// below handles exactly that set.
        /// </summary>
        private readonly TextView _bit63Button;
        private readonly TextView _bit6Button;
        private readonly TextView _bit7Button;
        private readonly TextView _bit8Button;
        private readonly TextView _bit9Button;
        /// <summary>
        /// Holds the composite of every subscription made by BindTo. It stays null until BindTo
        /// runs, which is why Dispose uses a null-conditional call on it. It is not readonly
        /// because it is assigned after construction.
        /// </summary>
        private IDisposable _subscriptions;

        /// <summary>
        /// This is the (Context, IAttributeSet) constructor that Android calls when the view is
        /// declared in an XML layout. The attributes are passed to FrameLayout so that standard
        /// layout attributes still apply.
        /// </summary>
        public BitsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this as the root attaches the view_bits children directly under this
            // FrameLayout. The inflate must happen before any FindViewById call. Otherwise the
            // lookups search an empty hierarchy, get null, and the later Text assignments or
            // ObserveClick calls in BindTo fail.
            Inflate(Context, Resource.Layout.view_bits, this);
            // Each lookup searches this view's own hierarchy for the numeric resource id. A
            // missing id yields null rather than an error here, so a layout lacking bit5, for
            // instance, only fails once BindTo touches _bit5Button.
            _bit0Button = FindViewById<TextView>(Resource.Id.bit0);
            _bit1Button = FindViewById<TextView>(Resource.Id.bit1);
            _bit2Button = FindViewById<TextView>(Resource.Id.bit2);
            _bit3Button = FindViewById<TextView>(Resource.Id.bit3);
            _bit4Button = FindViewById<TextView>(Resource.Id.bit4);
            _bit5Button = FindViewById<TextView>(Resource.Id.bit5);
            _bit6Button = FindViewById<TextView>(Resource.Id.bit6);
            _bit7Button = FindViewById<TextView>(Resource.Id.bit7);
            _bit8Button = FindViewById<TextView>(Resource.Id.bit8);
            _bit9Button = FindViewById<TextView>(Resource.Id.bit9);
            _bit10Button = FindViewById<TextView>(Resource.Id.bit10);
            _bit11Button = FindViewById<TextView>(Resource.Id.bit11);
            _bit12Button = FindViewById<TextView>(Resource.Id.bit12);
            _bit13Button = FindViewById<TextView>(Resource.Id.bit13);
            _bit14Button = FindViewById<TextView>(Resource.Id.bit14);
            _bit15Button = FindViewById<TextView>(Resource.Id.bit15);
            _bit16Button = FindViewById<TextView>(Resource.Id.bit16);
            _bit17Button = FindViewById<TextView>(Resource.Id.bit17);
            _bit18Button = FindViewById<TextView>(Resource.Id.bit18);
            _bit19Button = FindViewById<TextView>(Resource.Id.bit19);
            _bit20Button = FindViewById<TextView>(Resource.Id.bit20);
            _bit21Button = FindViewById<TextView>(Resource.Id.bit21);
            _bit22Button = FindViewById<TextView>(Resource.Id.bit22);
            _bit23Button = FindViewById<TextView>(Resource.Id.bit23);
            _bit24Button = FindViewById<TextView>(Resource.Id.bit24);
            _bit25Button = FindViewById<TextView>(Resource.Id.bit25);
            _bit26Button = FindViewById<TextView>(Resource.Id.bit26);
            _bit27Button = FindViewById<TextView>(Resource.Id.bit27);
            _bit28Button = FindViewById<TextView>(Resource.Id.bit28);
            _bit29Button = FindViewById<TextView>(Resource.Id.bit29);
            _bit30Button = FindViewById<TextView>(Resource.Id.bit30);
            _bit31Button = FindViewById<TextView>(Resource.Id.bit31);
            _bit32Button = FindViewById<TextView>(Resource.Id.bit32);
            _bit33Button = FindViewById<TextView>(Resource.Id.bit33);
            _bit34Button = FindViewById<TextView>(Resource.Id.bit34);
            _bit35Button = FindViewById<TextView>(Resource.Id.bit35);
            _bit36Button = FindViewById<TextView>(Resource.Id.bit36);
            _bit37Button = FindViewById<TextView>(Resource.Id.bit37);
            _bit38Button = FindViewById<TextView>(Resource.Id.bit38);
            _bit39Button = FindViewById<TextView>(Resource.Id.bit39);
            _bit40Button = FindViewById<TextView>(Resource.Id.bit40);
            _bit41Button = FindViewById<TextView>(Resource.Id.bit41);
            _bit42Button = FindViewById<TextView>(Resource.Id.bit42);
            _bit43Button = FindViewById<TextView>(Resource.Id.bit43);
            _bit44Button = FindViewById<TextView>(Resource.Id.bit44);
            _bit45Button = FindViewById<TextView>(Resource.Id.bit45);
            _bit46Button = FindViewById<TextView>(Resource.Id.bit46);
            _bit47Button = FindViewById<TextView>(Resource.Id.bit47);
            _bit48Button = FindViewById<TextView>(Resource.Id.bit48);
            _bit49Button = FindViewById<TextView>(Resource.Id.bit49);
            _bit50Button = FindViewById<TextView>(Resource.Id.bit50);
            _bit51Button = FindViewById<TextView>(Resource.Id.bit51);
            _bit52Button = FindViewById<TextView>(Resource.Id.bit52);
            _bit53Button = FindViewById<TextView>(Resource.Id.bit53);
            _bit54Button = FindViewById<TextView>(Resource.Id.bit54);
            _bit55Button = FindViewById<TextView>(Resource.Id.bit55);
            _bit56Button = FindViewById<TextView>(Resource.Id.bit56);
            _bit57Button = FindViewById<TextView>(Resource.Id.bit57);
            _bit58Button = FindViewById<TextView>(Resource.Id.bit58);
            _bit59Button = FindViewById<TextView>(Resource.Id.bit59);
            _bit60Button = FindViewById<TextView>(Resource.Id.bit60);
            _bit61Button = FindViewById<TextView>(Resource.Id.bit61);
            _bit62Button = FindViewById<TextView>(Resource.Id.bit62);
            // By this point all sixty-four readonly fields are set. None of them is reassigned
            // later, so BindTo and Dispose can rely on the same instances.
            _bit63Button = FindViewById<TextView>(Resource.Id.bit63);
        }

        /// <summary>
        /// Connects the cells to a view model in two halves. The first sixty-four subscriptions
        /// push each BitN value into the matching cell's Text. The next sixty-four send the cell's
        /// index as a string to ToggleBitCommand when the cell is clicked. A tap on bit 5 thus
        /// executes ToggleBitCommand with "5". If the view model then reports a different Bit5
        /// value, the Bit5 subscription writes that new value into _bit5Button.
        /// </summary>
        public void BindTo(BitsViewModel viewModel)
        {
            // One property stream is obtained and shared by all sixty-four display subscriptions.
            // Each Subscribe call below attaches its own observer to it.
            IObservable<BitsViewModel> observable =
                viewModel.ObserveProperties();

            // All one hundred twenty-eight subscriptions go into a single CompositeDisposable, so
            // disposing it ends every display update and every click forwarding at once. Each
            // display pipeline uses SelectDistinct with a selector for one bit property and
            // assigns the result to the matching cell's Text, so BitN values must be text. The
            // click handlers close over viewModel, so a click reaches the view model passed to
            // this call for as long as the composite is alive.
            _subscriptions =
                new CompositeDisposable(
                    observable
                        .SelectDistinct(vm => vm.Bit0)
                        .Subscribe(b => _bit0Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit1)
                        .Subscribe(b => _bit1Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit2)
                        .Subscribe(b => _bit2Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit3)
                        .Subscribe(b => _bit3Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit4)
                        .Subscribe(b => _bit4Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit5)
                        .Subscribe(b => _bit5Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit6)
                        .Subscribe(b => _bit6Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit7)
                        .Subscribe(b => _bit7Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit8)
                        .Subscribe(b => _bit8Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit9)
                        .Subscribe(b => _bit9Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit10)
                        .Subscribe(b => _bit10Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit11)
                        .Subscribe(b => _bit11Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit12)
                        .Subscribe(b => _bit12Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit13)
                        .Subscribe(b => _bit13Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit14)
                        .Subscribe(b => _bit14Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit15)
                        .Subscribe(b => _bit15Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit16)
                        .Subscribe(b => _bit16Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit17)
                        .Subscribe(b => _bit17Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit18)
                        .Subscribe(b => _bit18Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit19)
                        .Subscribe(b => _bit19Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit20)
                        .Subscribe(b => _bit20Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit21)
                        .Subscribe(b => _bit21Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit22)
                        .Subscribe(b => _bit22Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit23)
                        .Subscribe(b => _bit23Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit24)
                        .Subscribe(b => _bit24Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit25)
                        .Subscribe(b => _bit25Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit26)
                        .Subscribe(b => _bit26Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit27)
                        .Subscribe(b => _bit27Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit28)
                        .Subscribe(b => _bit28Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit29)
                        .Subscribe(b => _bit29Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit30)
                        .Subscribe(b => _bit30Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit31)
                        .Subscribe(b => _bit31Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit32)
                        .Subscribe(b => _bit32Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit33)
                        .Subscribe(b => _bit33Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit34)
                        .Subscribe(b => _bit34Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit35)
                        .Subscribe(b => _bit35Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit36)
                        .Subscribe(b => _bit36Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit37)
                        .Subscribe(b => _bit37Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit38)
                        .Subscribe(b => _bit38Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit39)
                        .Subscribe(b => _bit39Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit40)
                        .Subscribe(b => _bit40Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit41)
                        .Subscribe(b => _bit41Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit42)
                        .Subscribe(b => _bit42Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit43)
                        .Subscribe(b => _bit43Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit44)
                        .Subscribe(b => _bit44Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit45)
                        .Subscribe(b => _bit45Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit46)
                        .Subscribe(b => _bit46Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit47)
                        .Subscribe(b => _bit47Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit48)
                        .Subscribe(b => _bit48Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit49)
                        .Subscribe(b => _bit49Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit50)
                        .Subscribe(b => _bit50Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit51)
                        .Subscribe(b => _bit51Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit52)
                        .Subscribe(b => _bit52Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit53)
                        .Subscribe(b => _bit53Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit54)
                        .Subscribe(b => _bit54Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit55)
                        .Subscribe(b => _bit55Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit56)
                        .Subscribe(b => _bit56Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit57)
                        .Subscribe(b => _bit57Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit58)
                        .Subscribe(b => _bit58Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit59)
                        .Subscribe(b => _bit59Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit60)
                        .Subscribe(b => _bit60Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit61)
                        .Subscribe(b => _bit61Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit62)
                        .Subscribe(b => _bit62Button.Text = b),
                    observable
                        .SelectDistinct(vm => vm.Bit63)
                        .Subscribe(b => _bit63Button.Text = b),

                    _bit0Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("0")),
                    _bit1Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("1")),
                    _bit2Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("2")),
                    _bit3Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("3")),
                    _bit4Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("4")),
                    _bit5Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("5")),
                    _bit6Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("6")),
                    _bit7Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("7")),
                    _bit8Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("8")),
                    _bit9Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("9")),
                    _bit10Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("10")),
                    _bit11Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("11")),
                    _bit12Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("12")),
                    _bit13Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("13")),
                    _bit14Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("14")),
                    _bit15Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("15")),
                    _bit16Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("16")),
                    _bit17Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("17")),
                    _bit18Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("18")),
                    _bit19Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("19")),
                    _bit20Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("20")),
                    _bit21Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("21")),
                    _bit22Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("22")),
                    _bit23Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("23")),
                    _bit24Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("24")),
                    _bit25Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("25")),
                    _bit26Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("26")),
                    _bit27Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("27")),
                    _bit28Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("28")),
                    _bit29Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("29")),
                    _bit30Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("30")),
                    _bit31Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("31")),
                    _bit32Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("32")),
                    _bit33Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("33")),
                    _bit34Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("34")),
                    _bit35Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("35")),
                    _bit36Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("36")),
                    _bit37Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("37")),
                    _bit38Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("38")),
                    _bit39Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("39")),
                    _bit40Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("40")),
                    _bit41Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("41")),
                    _bit42Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("42")),
                    _bit43Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("43")),
                    _bit44Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("44")),
                    _bit45Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("45")),
                    _bit46Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("46")),
                    _bit47Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("47")),
                    _bit48Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("48")),
                    _bit49Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("49")),
                    _bit50Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("50")),
                    _bit51Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("51")),
                    _bit52Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("52")),
                    _bit53Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("53")),
                    _bit54Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("54")),
                    _bit55Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("55")),
                    _bit56Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("56")),
                    _bit57Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("57")),
                    _bit58Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("58")),
                    _bit59Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("59")),
                    _bit60Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("60")),
                    _bit61Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("61")),
                    _bit62Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("62")),
                    _bit63Button.ObserveClick()
                        .Subscribe(_ => viewModel.ToggleBitCommand.Execute("63"))
                );
        }

        /// <summary>
        /// Follows the standard dispose pattern. When disposing is true, the binding subscriptions
        /// are ended first and then each cell's managed wrapper is released.
        /// base.Dispose(disposing) runs in both cases, so FrameLayout's own cleanup happens
        /// whichever path called this.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // False means the call comes from finalization. Other managed objects may already be
            // finalized then, so the subscriptions and TextViews are left alone on that path.
            if (disposing)
            {
                // The null-conditional guards the case where BindTo was never called. Disposing
                // the subscriptions before the cells means no display handler or click handler is
                // still attached when its TextView wrapper goes away.
                _subscriptions?.Dispose();
                // Releases this managed wrapper of the Java TextView; the view itself stays in the
                // layout owned by this FrameLayout. The sixty-four calls follow the field
                // declaration order, which is safe because none of the cells depend on one
                // another.
                _bit0Button.Dispose();
                _bit10Button.Dispose();
                _bit11Button.Dispose();
                _bit12Button.Dispose();
                _bit13Button.Dispose();
                _bit14Button.Dispose();
                _bit15Button.Dispose();
                _bit16Button.Dispose();
                _bit17Button.Dispose();
                _bit18Button.Dispose();
                _bit19Button.Dispose();
                _bit1Button.Dispose();
                _bit20Button.Dispose();
                _bit21Button.Dispose();
                _bit22Button.Dispose();
                _bit23Button.Dispose();
                _bit24Button.Dispose();
                _bit25Button.Dispose();
                _bit26Button.Dispose();
                _bit27Button.Dispose();
                _bit28Button.Dispose();
                _bit29Button.Dispose();
                _bit2Button.Dispose();
                _bit30Button.Dispose();
                _bit31Button.Dispose();
                _bit32Button.Dispose();
                _bit33Button.Dispose();
                _bit34Button.Dispose();
                _bit35Button.Dispose();
                _bit36Button.Dispose();
                _bit37Button.Dispose();
                _bit38Button.Dispose();
                _bit39Button.Dispose();
                _bit3Button.Dispose();
                _bit40Button.Dispose();
                _bit41Button.Dispose();
                _bit42Button.Dispose();
                _bit43Button.Dispose();
                _bit44Button.Dispose();
                _bit45Button.Dispose();
                _bit46Button.Dispose();
                _bit47Button.Dispose();
                _bit48Button.Dispose();
                _bit49Button.Dispose();
                _bit4Button.Dispose();
                _bit50Button.Dispose();
                _bit51Button.Dispose();
                _bit52Button.Dispose();
                _bit53Button.Dispose();
                _bit54Button.Dispose();
                _bit55Button.Dispose();
                _bit56Button.Dispose();
                _bit57Button.Dispose();
                _bit58Button.Dispose();
                _bit59Button.Dispose();
                _bit5Button.Dispose();
                _bit60Button.Dispose();
                _bit61Button.Dispose();
                _bit62Button.Dispose();
                _bit63Button.Dispose();
                _bit6Button.Dispose();
                _bit7Button.Dispose();
                _bit8Button.Dispose();
                // Last of the sixty-four releases. Any cell added to the class needs a matching
                // line in this block, as well as in the constructor and in BindTo.
                _bit9Button.Dispose();
            }

            // Runs on both the disposing and the finalizing path. It comes after the field
            // cleanup, so the cells are released while this view is still intact.
            base.Dispose(disposing);
        }
    }
}
