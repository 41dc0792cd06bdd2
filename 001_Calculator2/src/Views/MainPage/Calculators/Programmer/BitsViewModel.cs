/*
 * Shows the programmer calculator value as 64 separate bit strings and sends bit clicks back out.
 * The subscription extension writes the value's binary form into Bit0 (the least significant bit)
 * through Bit63, and each of these holds "0" or "1". ToggleBitCommand passes the clicked bit's
 * position as a string to OnBitToggle, which the orchestrator turns into a ToggleBitAction. The
 * shown bits change only when the store emits a new value, never directly from a click.
 */
namespace Calculator2.Views.MainPage.Calculators.Programmer
{
    using Common;
    using Domain;
    using Flux;
    using System;
    using System.Windows.Input;

    public class BitsViewModel : NotifyingModel
    {
        /// <summary>
        /// Every bit field starts as "0", so all 64 bits read zero until the first stored value
        /// arrives; the fields are listed in text order, not bit order.
        /// </summary>
        private string _bit0 = "0";
        private string _bit1 = "0";
        private string _bit10 = "0";
        private string _bit11 = "0";
        private string _bit12 = "0";
        private string _bit13 = "0";
        private string _bit14 = "0";
        private string _bit15 = "0";
        private string _bit16 = "0";
        private string _bit17 = "0";
        private string _bit18 = "0";
        private string _bit19 = "0";
        private string _bit2 = "0";
        private string _bit20 = "0";
        private string _bit21 = "0";
        private string _bit22 = "0";
        private string _bit23 = "0";
        private string _bit24 = "0";
        private string _bit25 = "0";
        private string _bit26 = "0";
        private string _bit27 = "0";
        private string _bit28 = "0";
        private string _bit29 = "0";
        private string _bit3 = "0";
        private string _bit30 = "0";
        private string _bit31 = "0";
        private string _bit32 = "0";
        private string _bit33 = "0";
        private string _bit34 = "0";
        private string _bit35 = "0";
        private string _bit36 = "0";
        private string _bit37 = "0";
        private string _bit38 = "0";
        private string _bit39 = "0";
        private string _bit4 = "0";
        private string _bit40 = "0";
        private string _bit41 = "0";
        private string _bit42 = "0";
        private string _bit43 = "0";
        private string _bit44 = "0";
        private string _bit45 = "0";
        private string _bit46 = "0";
        private string _bit47 = "0";
        private string _bit48 = "0";
        private string _bit49 = "0";
        private string _bit5 = "0";
        private string _bit50 = "0";
        private string _bit51 = "0";
        private string _bit52 = "0";
        private string _bit53 = "0";
        private string _bit54 = "0";
        private string _bit55 = "0";
        private string _bit56 = "0";
        private string _bit57 = "0";
        private string _bit58 = "0";
        private string _bit59 = "0";
        private string _bit6 = "0";
        private string _bit60 = "0";
        private string _bit61 = "0";
        private string _bit62 = "0";
        /// <summary>
        /// Holds the top bit of the long, which in two's complement is its sign, so it is "1"
        /// whenever the value is negative.
        /// </summary>
        private string _bit63 = "0";
        private string _bit7 = "0";
        private string _bit8 = "0";
        private string _bit9 = "0";

        /// <summary>
        /// The lambda reads OnBitToggle only when the command runs, so the property can be set
        /// after construction, but it must be set before any click or the call throws
        /// NullReferenceException.
        /// </summary>
        internal BitsViewModel() =>
            ToggleBitCommand = new RelayCommand<string>(bit => OnBitToggle(bit));

        /// <summary>
        /// Receives the command parameter unchanged; the orchestrator's handler parses it with
        /// int.Parse, so the parameter must be the bit's decimal position, such as "0" through
        /// "63".
        /// </summary>
        internal Action<string> OnBitToggle { get; set; }

        /// <summary>
        /// One command serves all 64 bits; which bit was pressed travels only in the parameter.
        /// </summary>
        public ICommand ToggleBitCommand { get; }

        /// <summary>
        /// Least significant bit: "1" for odd values, e.g. 5 (binary 101) sets Bit0 to "1".
        /// </summary>
        public string Bit0
        {
            get => _bit0;
            internal set => SetPropertyAndNotifyChange(ref _bit0, value, nameof(Bit0));
        }

        /// <summary>
        /// For 5 (binary 101) this holds "0", between Bit2 and Bit0, which are both "1".
        /// </summary>
        public string Bit1
        {
            get => _bit1;
            internal set => SetPropertyAndNotifyChange(ref _bit1, value, nameof(Bit1));
        }

        public string Bit2
        {
            get => _bit2;
            internal set => SetPropertyAndNotifyChange(ref _bit2, value, nameof(Bit2));
        }

        public string Bit3
        {
            get => _bit3;
            internal set => SetPropertyAndNotifyChange(ref _bit3, value, nameof(Bit3));
        }

        public string Bit4
        {
            get => _bit4;
            internal set => SetPropertyAndNotifyChange(ref _bit4, value, nameof(Bit4));
        }

        public string Bit5
        {
            get => _bit5;
            internal set => SetPropertyAndNotifyChange(ref _bit5, value, nameof(Bit5));
        }

        public string Bit6
        {
            get => _bit6;
            internal set => SetPropertyAndNotifyChange(ref _bit6, value, nameof(Bit6));
        }

        /// <summary>
        /// Top bit of the lowest byte; for 128 (binary 1000 0000) Bit7 is "1" and Bit0 through Bit6
        /// are "0".
        /// </summary>
        public string Bit7
        {
            get => _bit7;
            internal set => SetPropertyAndNotifyChange(ref _bit7, value, nameof(Bit7));
        }

        /// <summary>
        /// Lowest bit of the second byte; 256 sets only this bit.
        /// </summary>
        public string Bit8
        {
            get => _bit8;
            internal set => SetPropertyAndNotifyChange(ref _bit8, value, nameof(Bit8));
        }

        public string Bit9
        {
            get => _bit9;
            internal set => SetPropertyAndNotifyChange(ref _bit9, value, nameof(Bit9));
        }

        public string Bit10
        {
            get => _bit10;
            internal set => SetPropertyAndNotifyChange(ref _bit10, value, nameof(Bit10));
        }

        public string Bit11
        {
            get => _bit11;
            internal set => SetPropertyAndNotifyChange(ref _bit11, value, nameof(Bit11));
        }

        public string Bit12
        {
            get => _bit12;
            internal set => SetPropertyAndNotifyChange(ref _bit12, value, nameof(Bit12));
        }

        public string Bit13
        {
            get => _bit13;
            internal set => SetPropertyAndNotifyChange(ref _bit13, value, nameof(Bit13));
        }

        public string Bit14
        {
            get => _bit14;
            internal set => SetPropertyAndNotifyChange(ref _bit14, value, nameof(Bit14));
        }

        /// <summary>
        /// Top bit of the low 16 bits; 32768 (2^15) sets only this one.
        /// </summary>
        public string Bit15
        {
            get => _bit15;
            internal set => SetPropertyAndNotifyChange(ref _bit15, value, nameof(Bit15));
        }

        /// <summary>
        /// 65536 (2^16) sets only this bit, the first one past a 16-bit range.
        /// </summary>
        public string Bit16
        {
            get => _bit16;
            internal set => SetPropertyAndNotifyChange(ref _bit16, value, nameof(Bit16));
        }

        public string Bit17
        {
            get => _bit17;
            internal set => SetPropertyAndNotifyChange(ref _bit17, value, nameof(Bit17));
        }

        public string Bit18
        {
            get => _bit18;
            internal set => SetPropertyAndNotifyChange(ref _bit18, value, nameof(Bit18));
        }

        public string Bit19
        {
            get => _bit19;
            internal set => SetPropertyAndNotifyChange(ref _bit19, value, nameof(Bit19));
        }

        public string Bit20
        {
            get => _bit20;
            internal set => SetPropertyAndNotifyChange(ref _bit20, value, nameof(Bit20));
        }

        public string Bit21
        {
            get => _bit21;
            internal set => SetPropertyAndNotifyChange(ref _bit21, value, nameof(Bit21));
        }

        public string Bit22
        {
            get => _bit22;
            internal set => SetPropertyAndNotifyChange(ref _bit22, value, nameof(Bit22));
        }

        public string Bit23
        {
            get => _bit23;
            internal set => SetPropertyAndNotifyChange(ref _bit23, value, nameof(Bit23));
        }

        public string Bit24
        {
            get => _bit24;
            internal set => SetPropertyAndNotifyChange(ref _bit24, value, nameof(Bit24));
        }

        public string Bit25
        {
            get => _bit25;
            internal set => SetPropertyAndNotifyChange(ref _bit25, value, nameof(Bit25));
        }

        public string Bit26
        {
            get => _bit26;
            internal set => SetPropertyAndNotifyChange(ref _bit26, value, nameof(Bit26));
        }

        public string Bit27
        {
            get => _bit27;
            internal set => SetPropertyAndNotifyChange(ref _bit27, value, nameof(Bit27));
        }

        public string Bit28
        {
            get => _bit28;
            internal set => SetPropertyAndNotifyChange(ref _bit28, value, nameof(Bit28));
        }

        public string Bit29
        {
            get => _bit29;
            internal set => SetPropertyAndNotifyChange(ref _bit29, value, nameof(Bit29));
        }

        public string Bit30
        {
            get => _bit30;
            internal set => SetPropertyAndNotifyChange(ref _bit30, value, nameof(Bit30));
        }

        /// <summary>
        /// Top bit of the low 32 bits; 2147483648 (2^31) sets only this bit and shows no sign,
        /// because the value is a 64-bit long.
        /// </summary>
        public string Bit31
        {
            get => _bit31;
            internal set => SetPropertyAndNotifyChange(ref _bit31, value, nameof(Bit31));
        }

        /// <summary>
        /// First bit beyond a 32-bit range; 4294967296 (2^32) sets only this one.
        /// </summary>
        public string Bit32
        {
            get => _bit32;
            internal set => SetPropertyAndNotifyChange(ref _bit32, value, nameof(Bit32));
        }

        public string Bit33
        {
            get => _bit33;
            internal set => SetPropertyAndNotifyChange(ref _bit33, value, nameof(Bit33));
        }

        public string Bit34
        {
            get => _bit34;
            internal set => SetPropertyAndNotifyChange(ref _bit34, value, nameof(Bit34));
        }

        public string Bit35
        {
            get => _bit35;
            internal set => SetPropertyAndNotifyChange(ref _bit35, value, nameof(Bit35));
        }

        public string Bit36
        {
            get => _bit36;
            internal set => SetPropertyAndNotifyChange(ref _bit36, value, nameof(Bit36));
        }

        public string Bit37
        {
            get => _bit37;
            internal set => SetPropertyAndNotifyChange(ref _bit37, value, nameof(Bit37));
        }

        public string Bit38
        {
            get => _bit38;
            internal set => SetPropertyAndNotifyChange(ref _bit38, value, nameof(Bit38));
        }

        public string Bit39
        {
            get => _bit39;
            internal set => SetPropertyAndNotifyChange(ref _bit39, value, nameof(Bit39));
        }

        public string Bit40
        {
            get => _bit40;
            internal set => SetPropertyAndNotifyChange(ref _bit40, value, nameof(Bit40));
        }

        public string Bit41
        {
            get => _bit41;
            internal set => SetPropertyAndNotifyChange(ref _bit41, value, nameof(Bit41));
        }

        public string Bit42
        {
            get => _bit42;
            internal set => SetPropertyAndNotifyChange(ref _bit42, value, nameof(Bit42));
        }

        public string Bit43
        {
            get => _bit43;
            internal set => SetPropertyAndNotifyChange(ref _bit43, value, nameof(Bit43));
        }

        public string Bit44
        {
            get => _bit44;
            internal set => SetPropertyAndNotifyChange(ref _bit44, value, nameof(Bit44));
        }

        public string Bit45
        {
            get => _bit45;
            internal set => SetPropertyAndNotifyChange(ref _bit45, value, nameof(Bit45));
        }

        public string Bit46
        {
            get => _bit46;
            internal set => SetPropertyAndNotifyChange(ref _bit46, value, nameof(Bit46));
        }

        /// <summary>
        /// 2^47 sets only this bit, the top of bits 32 to 47.
        /// </summary>
        public string Bit47
        {
            get => _bit47;
            internal set => SetPropertyAndNotifyChange(ref _bit47, value, nameof(Bit47));
        }

        public string Bit48
        {
            get => _bit48;
            internal set => SetPropertyAndNotifyChange(ref _bit48, value, nameof(Bit48));
        }

        public string Bit49
        {
            get => _bit49;
            internal set => SetPropertyAndNotifyChange(ref _bit49, value, nameof(Bit49));
        }

        public string Bit50
        {
            get => _bit50;
            internal set => SetPropertyAndNotifyChange(ref _bit50, value, nameof(Bit50));
        }

        public string Bit51
        {
            get => _bit51;
            internal set => SetPropertyAndNotifyChange(ref _bit51, value, nameof(Bit51));
        }

        public string Bit52
        {
            get => _bit52;
            internal set => SetPropertyAndNotifyChange(ref _bit52, value, nameof(Bit52));
        }

        public string Bit53
        {
            get => _bit53;
            internal set => SetPropertyAndNotifyChange(ref _bit53, value, nameof(Bit53));
        }

        public string Bit54
        {
            get => _bit54;
            internal set => SetPropertyAndNotifyChange(ref _bit54, value, nameof(Bit54));
        }

        /// <summary>
        /// Top bit of the second-highest byte; this bit and Bit56 sit on either side of a byte
        /// boundary, at indexes 8 and 7 of the padded string.
        /// </summary>
        public string Bit55
        {
            get => _bit55;
            internal set => SetPropertyAndNotifyChange(ref _bit55, value, nameof(Bit55));
        }

        /// <summary>
        /// Lowest bit of the highest byte; 2^56 (72057594037927936) sets only this bit.
        /// </summary>
        public string Bit56
        {
            get => _bit56;
            internal set => SetPropertyAndNotifyChange(ref _bit56, value, nameof(Bit56));
        }

        public string Bit57
        {
            get => _bit57;
            internal set => SetPropertyAndNotifyChange(ref _bit57, value, nameof(Bit57));
        }

        public string Bit58
        {
            get => _bit58;
            internal set => SetPropertyAndNotifyChange(ref _bit58, value, nameof(Bit58));
        }

        public string Bit59
        {
            get => _bit59;
            internal set => SetPropertyAndNotifyChange(ref _bit59, value, nameof(Bit59));
        }

        public string Bit60
        {
            get => _bit60;
            internal set => SetPropertyAndNotifyChange(ref _bit60, value, nameof(Bit60));
        }

        public string Bit61
        {
            get => _bit61;
            internal set => SetPropertyAndNotifyChange(ref _bit61, value, nameof(Bit61));
        }

        /// <summary>
        /// Highest bit a non-negative long can set; long.MaxValue sets Bit0 through Bit62 and
        /// leaves Bit63 at "0".
        /// </summary>
        public string Bit62
        {
            get => _bit62;
            internal set => SetPropertyAndNotifyChange(ref _bit62, value, nameof(Bit62));
        }

        /// <summary>
        /// Sign bit of the long: long.MinValue sets only Bit63, while -1 sets every bit, this one
        /// included.
        /// </summary>
        public string Bit63
        {
            get => _bit63;
            internal set => SetPropertyAndNotifyChange(ref _bit63, value, nameof(Bit63));
        }
    }

    /// <summary>
    /// Keeps the value-to-bits mapping out of the view model, which only stores strings; the
    /// orchestrator calls CreateSubscription once and disposes the result together with its other
    /// subscriptions.
    /// </summary>
    internal static class BitsViewModelExtensions
    {
        /// <summary>
        /// Width of a long in bits; padding to it gives every value a string of exactly 64
        /// characters, so indexes 0 to 63 always exist below.
        /// </summary>
        private const int WordLength = 64;

        /// <summary>
        /// Each value emitted for ProgrammerCalculatorValue rewrites all 64 properties; disposing
        /// the returned IDisposable ends that flow, and the bits then keep their last values.
        /// </summary>
        public static IDisposable CreateSubscription(this BitsViewModel viewModel, IStore<State> store) =>
            store.ObserveState(m => m.ProgrammerCalculatorValue).SubscribeForUI(value =>
            {
                // Convert.ToString with base 2 writes a non-negative value without leading zeros
                // and a negative value as its full 64-digit two's complement, so PadLeft changes
                // only non-negative input. E.g. 5 gives "101", padded to 61 zeros followed by
                // "101"; 0 becomes 64 zeros; -1 stays 64 ones.
                var binary = Convert.ToString(value, 2).PadLeft(WordLength, '0');

                // The string is written with the most significant digit first, so index i holds
                // bit 63 - i: index 0 feeds Bit63 and index 63 feeds Bit0.
                viewModel.Bit63 = binary[0].ToString();
                viewModel.Bit62 = binary[1].ToString();
                viewModel.Bit61 = binary[2].ToString();
                viewModel.Bit60 = binary[3].ToString();
                viewModel.Bit59 = binary[4].ToString();
                viewModel.Bit58 = binary[5].ToString();
                viewModel.Bit57 = binary[6].ToString();
                // Indexes 0 to 7 form the highest byte, bits 63 down to 56.
                viewModel.Bit56 = binary[7].ToString();
                // Indexes 8 to 15 carry the second-highest byte, bits 55 down to 48.
                viewModel.Bit55 = binary[8].ToString();
                viewModel.Bit54 = binary[9].ToString();
                viewModel.Bit53 = binary[10].ToString();
                viewModel.Bit52 = binary[11].ToString();
                viewModel.Bit51 = binary[12].ToString();
                viewModel.Bit50 = binary[13].ToString();
                viewModel.Bit49 = binary[14].ToString();
                viewModel.Bit48 = binary[15].ToString();
                // Indexes 16 to 23 carry bits 47 down to 40.
                viewModel.Bit47 = binary[16].ToString();
                viewModel.Bit46 = binary[17].ToString();
                viewModel.Bit45 = binary[18].ToString();
                viewModel.Bit44 = binary[19].ToString();
                viewModel.Bit43 = binary[20].ToString();
                viewModel.Bit42 = binary[21].ToString();
                viewModel.Bit41 = binary[22].ToString();
                viewModel.Bit40 = binary[23].ToString();
                // Indexes 24 to 31 carry bits 39 down to 32, the last of the upper half.
                viewModel.Bit39 = binary[24].ToString();
                viewModel.Bit38 = binary[25].ToString();
                viewModel.Bit37 = binary[26].ToString();
                viewModel.Bit36 = binary[27].ToString();
                viewModel.Bit35 = binary[28].ToString();
                viewModel.Bit34 = binary[29].ToString();
                viewModel.Bit33 = binary[30].ToString();
                viewModel.Bit32 = binary[31].ToString();
                // The lower 32 bits start at index 32, which is Bit31, so 2147483648 (2^31) puts
                // "1" here and "0" at every other index.
                viewModel.Bit31 = binary[32].ToString();
                viewModel.Bit30 = binary[33].ToString();
                viewModel.Bit29 = binary[34].ToString();
                viewModel.Bit28 = binary[35].ToString();
                viewModel.Bit27 = binary[36].ToString();
                viewModel.Bit26 = binary[37].ToString();
                viewModel.Bit25 = binary[38].ToString();
                viewModel.Bit24 = binary[39].ToString();
                // Indexes 40 to 47 carry bits 23 down to 16.
                viewModel.Bit23 = binary[40].ToString();
                viewModel.Bit22 = binary[41].ToString();
                viewModel.Bit21 = binary[42].ToString();
                viewModel.Bit20 = binary[43].ToString();
                viewModel.Bit19 = binary[44].ToString();
                viewModel.Bit18 = binary[45].ToString();
                viewModel.Bit17 = binary[46].ToString();
                viewModel.Bit16 = binary[47].ToString();
                // Indexes 48 to 55 carry bits 15 down to 8; for 256 (2^8), index 55 is the only
                // "1".
                viewModel.Bit15 = binary[48].ToString();
                viewModel.Bit14 = binary[49].ToString();
                viewModel.Bit13 = binary[50].ToString();
                viewModel.Bit12 = binary[51].ToString();
                viewModel.Bit11 = binary[52].ToString();
                viewModel.Bit10 = binary[53].ToString();
                viewModel.Bit9 = binary[54].ToString();
                viewModel.Bit8 = binary[55].ToString();
                // Indexes 56 to 63 are the lowest byte; for 255 all eight of them are "1" and
                // every earlier index is "0".
                viewModel.Bit7 = binary[56].ToString();
                viewModel.Bit6 = binary[57].ToString();
                viewModel.Bit5 = binary[58].ToString();
                viewModel.Bit4 = binary[59].ToString();
                viewModel.Bit3 = binary[60].ToString();
                viewModel.Bit2 = binary[61].ToString();
                viewModel.Bit1 = binary[62].ToString();
                // The last character is the lowest bit; for 5 the final indexes 61, 62 and 63 hold
                // "1", "0" and "1", which sets Bit2 and Bit0.
                viewModel.Bit0 = binary[63].ToString();
            });
    }
}
