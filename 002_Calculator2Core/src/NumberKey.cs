/*
 * Lists the keypad keys: the single digits and letters 0 to F, the decimal point and the exponent,
 * then every two-character hexadecimal digit pair from ZeroZero through FF.
 */
namespace Calculator2.Core
{
	public enum NumberKey
	{
		/// <summary>
		/// Zero through F take the values 0 to 15, so a single-digit key's value equals the value
		/// of its digit.
		/// </summary>
		Zero,

		One,

		Two,

		Three,

		Four,

		Five,

		Six,

		Seven,

		Eight,

		Nine,

		A,

		B,

		C,

		D,

		E,

		F,

		/// <summary>
		/// DecimalPoint is 16 and Exponent is 17, placing them between the single digits and the
		/// pairs.
		/// </summary>
		DecimalPoint,

		Exponent,

		/// <summary>
		/// Pair keys start at 18 and run with the first digit changing slowest, so pair XY has the
		/// value 18 + 16 × X + Y; for example, TwoA is 18 + 32 + 10 = 60, and FF is 273.
		/// </summary>
		ZeroZero,

		ZeroOne,

		ZeroTwo,

		ZeroThree,

		ZeroFour,

		ZeroFive,

		ZeroSix,

		ZeroSeven,

		ZeroEight,

		ZeroNine,

		ZeroA,

		ZeroB,

		ZeroC,

		ZeroD,

		ZeroE,

		ZeroF,

		OneZero,

		OneOne,

		OneTwo,

		OneThree,

		OneFour,

		OneFive,

		OneSix,

		OneSeven,

		OneEight,

		OneNine,

		OneA,

		OneB,

		OneC,

		OneD,

		OneE,

		OneF,

		TwoZero,

		TwoOne,

		TwoTwo,

		TwoThree,

		TwoFour,

		TwoFive,

		TwoSix,

		TwoSeven,

		TwoEight,

		TwoNine,

		TwoA,

		TwoB,

		TwoC,

		TwoD,

		TwoE,

		TwoF,

		ThreeZero,

		ThreeOne,

		ThreeTwo,

		ThreeThree,

		ThreeFour,

		ThreeFive,

		ThreeSix,

		ThreeSeven,

		ThreeEight,

		ThreeNine,

		ThreeA,

		ThreeB,

		ThreeC,

		ThreeD,

		ThreeE,

		ThreeF,

		FourZero,

		FourOne,

		FourTwo,

		FourThree,

		FourFour,

		FourFive,

		FourSix,

		FourSeven,

		FourEight,

		FourNine,

		FourA,

		FourB,

		FourC,

		FourD,

		FourE,

		FourF,

		FiveZero,

		FiveOne,

		FiveTwo,

		FiveThree,

		FiveFour,

		FiveFive,

		FiveSix,

		FiveSeven,

		FiveEight,

		FiveNine,

		FiveA,

		FiveB,

		FiveC,

		FiveD,

		FiveE,

		FiveF,

		SixZero,

		SixOne,

		SixTwo,

		SixThree,

		SixFour,

		SixFive,

		SixSix,

		SixSeven,

		SixEight,

		SixNine,

		SixA,

		SixB,

		SixC,

		SixD,

		SixE,

		SixF,

		SevenZero,

		SevenOne,

		SevenTwo,

		SevenThree,

		SevenFour,

		SevenFive,

		SevenSix,

		SevenSeven,

		SevenEight,

		SevenNine,

		SevenA,

		SevenB,

		SevenC,

		SevenD,

		SevenE,

		SevenF,

		EightZero,

		EightOne,

		EightTwo,

		EightThree,

		EightFour,

		EightFive,

		EightSix,

		EightSeven,

		EightEight,

		EightNine,

		EightA,

		EightB,

		EightC,

		EightD,

		EightE,

		EightF,

		NineZero,

		NineOne,

		NineTwo,

		NineThree,

		NineFour,

		NineFive,

		NineSix,

		NineSeven,

		NineEight,

		NineNine,

		NineA,

		NineB,

		NineC,

		NineD,

		NineE,

		NineF,

		AZero,

		AOne,

		ATwo,

		AThree,

		AFour,

		AFive,

		ASix,

		ASeven,

		AEight,

		ANine,

		AA,

		AB,

		AC,

		AD,

		AE,

		AF,

		BZero,

		BOne,

		BTwo,

		BThree,

		BFour,

		BFive,

		BSix,

		BSeven,

		BEight,

		BNine,

		BA,

		BB,

		BC,

		BD,

		BE,

		BF,

		CZero,

		COne,

		CTwo,

		CThree,

		CFour,

		CFive,

		CSix,

		CSeven,

		CEight,

		CNine,

		CA,

		CB,

		CC,

		CD,

		CE,

		CF,

		DZero,

		DOne,

		DTwo,

		DThree,

		DFour,

		DFive,

		DSix,

		DSeven,

		DEight,

		DNine,

		DA,

		DB,

		DC,

		DD,

		DE,

		DF,

		EZero,

		EOne,

		ETwo,

		EThree,

		EFour,

		EFive,

		ESix,

		ESeven,

		EEight,

		ENine,

		EA,

		EB,

		EC,

		ED,

		EE,

		EF,

		FZero,

		FOne,

		FTwo,

		FThree,

		FFour,

		FFive,

		FSix,

		FSeven,

		FEight,

		FNine,

		FA,

		FB,

		FC,

		FD,

		FE,

		/// <summary>
		/// Last member: 16 groups of 16 give 256 pair keys in total.
		/// </summary>
		FF
	}
}
