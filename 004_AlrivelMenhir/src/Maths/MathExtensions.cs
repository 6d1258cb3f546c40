using System;
using System.Collections.Generic;
using Alrivel.Menhir.Base;

namespace Alrivel.Menhir.Maths {
	/// <summary>
	/// <para>Stellt einige Methoden zur Verfügung für das Arbeiten mit mathematischen Problemen.</para>
	/// <para>Provides some methods for dealing with mathematical problems.</para>
	/// </summary>
	public static class MathExtensions {
		#region Range comparisons

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this short value, short min, short max) {
			// Both bounds are inclusive, and when min is greater than max no value qualifies. The
			// same holds for every overload.
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this ushort value, ushort min, ushort max) {
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this int value, int min, int max) {
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this uint value, uint min, uint max) {
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this long value, long min, long max) {
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this ulong value, ulong min, ulong max) {
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this double value, double min, double max) {
			// NaN compares false with everything, so a NaN value, min or max always yields false.
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this float value, float min, float max) {
			return ((value >= min) && (value <= max));
		}

		/// <summary>
		/// <para>Prüft ob eine Zahl innerhalb des gegebenen Wertebereiches liegt.</para>
		/// <para>Checks whether a number is within the given range.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu prüfende Wert.</para>
		/// <para>The value to check.</para>
		/// </param>
		/// <param name="min">
		/// <para>Der Minimalwert.</para>
		/// <para>The minimum value.</para>
		/// </param>
		/// <param name="max">
		/// <para>Der Maximalwert.</para>
		/// <para>The maximum value.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert innerhalb des gegebenen Wertebereiches. Andernfalls false.</para>
		/// <para>True if the value is within the given range. Otherwise false.</para>
		/// </returns>
		public static bool IsInbetween(this decimal value, decimal min, decimal max) {
			return ((value >= min) && (value <= max));
		}
		#endregion

		#region GCD and SCM

		/// <summary>
		/// <para>Stellt den erweiterten euklidischen Algorithmus zur Verfügung.</para>
		/// <para>Provides the extended Euclidean algorithm.</para>
		/// </summary>
		/// <param name="a">
		/// <para>Gibt die erste ganze Zahl an.</para>
		/// <para>Specifies the first integer.</para>
		/// </param>
		/// <param name="b">
		/// <para>Gibt die zweite ganze Zahl an.</para>
		/// <para>Specifies the second integer.</para>
		/// </param>
		/// <param name="x">
		/// <para>x wird aus dem erweiterten euklidischen Algorithmus bestimmt.</para>
		/// <para>x is determined from the extended Euclidean algorithm.</para>
		/// </param>
		/// <param name="y">
		/// <para>y wird aus dem erweiterten euklidischen Algorithmus bestimmt.</para>
		/// <para>y is determined from the extended Euclidean algorithm.</para>
		/// </param>
		/// <param name="rest">
		/// <para>Der ggT als Rest des erweiterten euklidischen Algorithmus.</para>
		/// <para>The GCD as a remainder of the extended Euclidean algorithm.</para>
		/// </param>
		public static void ExtendedEuclid(long a, long b, out long x, out long y, out long rest) {
			x = 1;
			y = 0;
			// Base case: with b zero the GCD is a, and x = 1, y = 0 satisfy a * 1 + 0 * 0 = a.
			if (b == 0) {
				rest = a;
			}
			else {
				long newX, newY;
				ExtendedEuclid(b, a % b, out newX, out newY, out rest);
				x = newY;
				// The coefficients satisfy a * x + b * y = rest. For 240 and 46 the recursion
				// bottoms out at (2, 0) and unwinds to x = -9, y = 47, rest = 2, since 240 * -9 +
				// 46 * 47 = 2. Math.Floor of the double quotient matches a / b while both values
				// are non-negative and within the exact range of double.
				y = newX - (long)Math.Floor((double)a / b) * newY;
			}
		}

		/// <summary>
		/// <para>Stellt den erweiterten euklidischen Algorithmus zur Verfügung.</para>
		/// <para>Provides the extended Euclidean algorithm.</para>
		/// </summary>
		/// <param name="a">
		/// <para>Gibt die erste ganze Zahl an.</para>
		/// <para>Specifies the first integer.</para>
		/// </param>
		/// <param name="b">
		/// <para>Gibt die zweite ganze Zahl an.</para>
		/// <para>Specifies the second integer.</para>
		/// </param>
		/// <param name="x">
		/// <para>x wird aus dem erweiterten euklidischen Algorithmus bestimmt.</para>
		/// <para>x is determined from the extended Euclidean algorithm.</para>
		/// </param>
		/// <param name="y">
		/// <para>y wird aus dem erweiterten euklidischen Algorithmus bestimmt.</para>
		/// <para>y is determined from the extended Euclidean algorithm.</para>
		/// </param>
		/// <param name="rest">
		/// <para>Der ggT als Rest des erweiterten euklidischen Algorithmus.</para>
		/// <para>The GCD as a remainder of the extended Euclidean algorithm.</para>
		/// </param>
		public static void ExtendedEuclid2(long a, long b, out long x, out long y, out long rest) {
			x = 0;
			y = 1;
			// b must not be zero: the remainder is taken before any check and throws
			// DivideByZeroException.
			if ((a % b) == 0) {
				rest = b;
			}
			else {
				long newX, newY;
				ExtendedEuclid2(b, a % b, out newX, out newY, out rest);
				x = newY;
				// Integer division truncates toward zero, unlike the Math.Floor quotient in
				// ExtendedEuclid, so the two overloads can compute different quotients when signs
				// are mixed.
				y = newX - (newY * (a / b));
			}
		}

		/// <summary>
		/// <para>Stellt den erweiterten euklidischen Algorithmus zur Verfügung.</para>
		/// <para>Provides the extended Euclidean algorithm.</para>
		/// </summary>
		/// <param name="a">
		/// <para>Gibt die erste ganze Zahl an.</para>
		/// <para>Specifies the first integer.</para>
		/// </param>
		/// <param name="b">
		/// <para>Gibt die zweite ganze Zahl an.</para>
		/// <para>Specifies the second integer.</para>
		/// </param>
		/// <param name="x">
		/// <para>x wird aus dem erweiterten euklidischen Algorithmus bestimmt.</para>
		/// <para>x is determined from the extended Euclidean algorithm.</para>
		/// </param>
		/// <param name="y">
		/// <para>y wird aus dem erweiterten euklidischen Algorithmus bestimmt.</para>
		/// <para>y is determined from the extended Euclidean algorithm.</para>
		/// </param>
		/// <param name="rest">
		/// <para>Der ggT als Rest des erweiterten euklidischen Algorithmus.</para>
		/// <para>The GCD as a remainder of the extended Euclidean algorithm.</para>
		/// </param>
		public static void ExtendedEuclid2(Int1024 a, Int1024 b, out Int1024 x, out Int1024 y, out Int1024 rest) {
			x = (Int1024)0;
			y = (Int1024)1;
			// The remainder is taken before any check; the steps mirror the long overload one for
			// one.
			if ((a % b) == (Int1024)0) {
				rest = b;
			}
			else {
				Int1024 newX, newY;
				ExtendedEuclid2(b, a % b, out newX, out newY, out rest);
				x = newY;
				y = newX - (newY * (a / b));
			}
		}

		/// <summary>
		/// <para>Gibt den ggT (größten gemeinsamen Teiler) zweier Zahlen.</para>
		/// <para>Gets the GCD (greatest common divider) of two numbers.</para>
		/// </summary>
		/// <param name="number1">
		/// <para>Gibt die erste Zahl an.</para>
		/// <para>Specifies the first number.</para>
		/// </param>
		/// <param name="number2">
		/// <para>Gibt die zweite Zahl an.</para>
		/// <para>Specifies the second number.</para>
		/// </param>
		/// <returns>
		/// <para>Den ggT (größten gemeinsamen Teiler).</para>
		/// <para>The GCD (greatest common divider).</para>
		/// </returns>
		public static long GetGCD(long number1, long number2) {
			long temp = 0;
			do {
				// The do-while divides once before testing, so number2 zero throws
				// DivideByZeroException. Example: 48 and 18 pass through (18, 12), (12, 6) and (6,
				// 0), and 6 is returned.
				temp = number1 % number2;
				number1 = number2;
				number2 = temp;
			} while (temp != 0);
			// The sign follows the C# remainder: GetGCD(48, -18) returns -6, while GetGCD(-48, 18)
			// returns 6. number1 zero returns number2.
			return number1;
		}

		/// <summary>
		/// <para>Gibt den ggT (größten gemeinsamen Teiler) zweier Zahlen.</para>
		/// <para>Gets the GCD (greatest common divider) of two numbers.</para>
		/// </summary>
		/// <param name="number1">
		/// <para>Gibt die erste Zahl an.</para>
		/// <para>Specifies the first number.</para>
		/// </param>
		/// <param name="number2">
		/// <para>Gibt die zweite Zahl an.</para>
		/// <para>Specifies the second number.</para>
		/// </param>
		/// <returns>
		/// <para>Den ggT (größten gemeinsamen Teiler).</para>
		/// <para>The GCD (greatest common divider).</para>
		/// </returns>
		public static Int1024 GetGCD(Int1024 number1, Int1024 number2) {
			Int1024 temp = (Int1024)0;
			do {
				// Same loop as the long overload; the first remainder is taken before the zero
				// test.
				temp = number1 % number2;
				number1 = number2;
				number2 = temp;
			} while (temp != (Int1024)0);
			return number1;
		}

		/// <summary>
		/// <para>Gibt den SCM (kleinsten gemeinsamen, positiven Vielfachen) zweier Zahlen.</para>
		/// <para>Get the SCM (least common positive multiple) of two numbers.</para>
		/// </summary>
		/// <param name="number1">
		/// <para>Gibt die erste Zahl an.</para>
		/// <para>Specifies the first number.</para>
		/// </param>
		/// <param name="number2">
		/// <para>Gibt die zweite Zahl an.</para>
		/// <para>Specifies the second number.</para>
		/// </param>
		/// <returns>
		/// <para>Den SCM (kleinsten gemeinsamen, positiven Vielfachen).</para>
		/// <para>The SCM (least common positive multiple).</para>
		/// </returns>
		public static long GetSCM(long number1, long number2) {
			// The product is formed before dividing, so number1 * number2 must fit in a long even
			// when the result alone would. Example: 4 and 6 give 24 / 2 = 12. number2 zero throws
			// inside GetGCD, and number1 zero gives 0.
			return number1 * number2 / MathExtensions.GetGCD(number1, number2);
		}
		#endregion

		#region Dividers
		/// <summary>
		/// <para>Prüft ob eine Zahl Teiler einer anderen Zahl ist.</para>
		/// <para>Checks whether a number is the divider of another number.</para>
		/// </summary>
		/// <param name="number1">
		/// <para>Gibt die erste Zahl an.</para>
		/// <para>Specifies the first number.</para>
		/// </param>
		/// <param name="number2">
		/// <para>Gibt die zweite Zahl an.</para>
		/// <para>Specifies the second number.</para>
		/// </param>
		/// <returns>
		/// <para>
		/// <c>True</c>
		/// wenn das zweite Argument ein Teiler des ersten Arguments ist. Andernfalls
		/// <c>false</c>
		/// .
		/// </para>
		/// <para>
		/// <c>True</c>
		/// if the second argument is a divider of the first argument. Otherwise
		/// <c>false</c>
		/// .
		/// </para>
		/// </returns>
		public static bool IsDivider(long number1, long number2) {
			// True when number2 divides number1 without remainder; number2 zero throws
			// DivideByZeroException.
			return (number1 % number2) == 0;
		}
		#endregion

		#region Roman
		/// <summary>
		/// <para>Konvertiert eine arabische Zahl in römische Ziffern.</para>
		/// <para>Converts an Arabic number to Roman numerals.</para>
		/// </summary>
		/// <param name="number">
		/// <para>Die zu konvertierende Zahl.</para>
		/// <para>The number to convert.</para>
		/// </param>
		/// <returns>
		/// <para>Die Stringrepräsentation der Zahl.</para>
		/// <para>The string representation of the number.</para>
		/// </returns>
		public static string ToRoman(long number) {
			if (number == 0) return string.Empty;
			// Greedy conversion: the largest value not above number is emitted and the remainder
			// is converted recursively, so 1994 becomes M, CM, XC, IV = MCMXCIV. Thousands repeat
			// without limit (4000 gives MMMM), with one recursion level per emitted symbol.
			if (number >= 1000) return "M" + ToRoman(number - 1000);
			if (number >= 900) return "CM" + ToRoman(number - 900);
			if (number >= 500) return "D" + ToRoman(number - 500);
			if (number >= 400) return "CD" + ToRoman(number - 400);
			if (number >= 100) return "C" + ToRoman(number - 100);
			if (number >= 90) return "XC" + ToRoman(number - 90);
			if (number >= 50) return "L" + ToRoman(number - 50);
			if (number >= 40) return "XL" + ToRoman(number - 40);
			if (number >= 10) return "X" + ToRoman(number - 10);
			if (number >= 9) return "IX" + ToRoman(number - 9);
			if (number >= 5) return "V" + ToRoman(number - 5);
			if (number >= 4) return "IV" + ToRoman(number - 4);
			if (number >= 1) return "I" + ToRoman(number - 1);
			// Only negative numbers reach this line; like zero, they give an empty string.
			return string.Empty;
		}

		/// <summary>
		/// <para>Konvertiert eine römische Ziffer in eine arabische Zahl.</para>
		/// <para>Converts a Roman numeral to an Arabic one.</para>
		/// </summary>
		/// <param name="roman">
		/// <para>Die zu konvertierenden römischen Ziffern.</para>
		/// <para>The Roman numerals to convert.</para>
		/// </param>
		/// <returns>
		/// <para>Die Zahl repräsentiert durch die Ziffer.</para>
		/// <para>The number represented by the numeral.</para>
		/// </returns>
		public static long FromRoman(string roman) {
			// An empty string gives 0; null throws on the Length access.
			if (roman.Length == 0) return 0;
			// Upper-casing lets lower-case numerals be read as well.
			roman = roman.ToUpper();

			long retVal = 0;
			int value;
			for (int i = 0; i < roman.Length; i++) {
				value = 0;
				switch (roman[i]) {
					case 'M':
						value = 1000;
						break;
					case 'D':
						value = 500;
						// A symbol counts negative when any larger symbol follows anywhere later,
						// not only directly after it. MCMXCIV: +1000 -100 +1000 -10 +100 -1 +5 =
						// 1994. IIV gives -1 -1 +5 = 3, because the order of symbols is not
						// checked for validity.
						for (int j = i + 1; j < roman.Length; j++) {
							if ("M".IndexOf(roman[j]) != -1) {
								value = -500;
								break;
							}
						}
						break;
					case 'C':
						value = 100;
						for (int j = i + 1; j < roman.Length; j++) {
							if ("MD".IndexOf(roman[j]) != -1) {
								value = -100;
								break;
							}
						}
						break;
					case 'L':
						value = 50;
						for (int j = i + 1; j < roman.Length; j++) {
							if ("MDC".IndexOf(roman[j]) != -1) {
								value = -50;
								break;
							}
						}
						break;
					case 'X':
						value = 10;
						for (int j = i + 1; j < roman.Length; j++) {
							if ("MDCL".IndexOf(roman[j]) != -1) {
								value = -10;
								break;
							}
						}
						break;
					case 'V':
						value = 5;
						for (int j = i + 1; j < roman.Length; j++) {
							if ("MDCLX".IndexOf(roman[j]) != -1) {
								value = -5;
								break;
							}
						}
						break;
					case 'I':
						value = 1;
						for (int j = i + 1; j < roman.Length; j++) {
							if ("MDCLXV".IndexOf(roman[j]) != -1) {
								value = -1;
								break;
							}
						}
						break;
					default:
						// if it gets here, there's a char with no value.
						throw new System.ArgumentException("Roman number string contains an illegal character at index " + i.ToString());
				}
				retVal += Convert.ToInt64(value);
			}
			return Convert.ToInt64(retVal);
		}
		#endregion

		/// <summary>
		/// <para>Gibt eine Liste der Teiler einer Zahl.</para>
		/// <para>Gets a list of dividers of a number.</para>
		/// </summary>
		/// <param name="primeFactorization">
		/// <para>Gibt die Primzahlenzerlegung an.</para>
		/// <para>Specifies the prime number factorization.</para>
		/// </param>
		/// <returns>
		/// <para>Eine Liste der Teiler.</para>
		/// <para>A list of dividers.</para>
		/// </returns>
		public static List<long> GetDividers(SortedDictionary<long, long> primeFactorization) {
			SortedDictionary<long, long> intermediate_products = new SortedDictionary<long, long>();
			long dividers_number = 1;
			// Keys are primes and values their exponents, and the divisor count is the product of
			// (exponent + 1). For example, 12 = {2: 2, 3: 1} has 3 * 2 = 6 divisors.
			foreach (KeyValuePair<long, long> pair in primeFactorization) {
				dividers_number *= pair.Value + 1;
				long intermediate_product = 1;
				// Each prime's place value is the product of (exponent + 1) over the primes before
				// it in key order: for 12, prime 2 gets 1 and prime 3 gets 3.
				foreach (KeyValuePair<long, long> prev_pair in intermediate_products) {
					intermediate_product *= primeFactorization[prev_pair.Key] + 1;
				}
				intermediate_products.Add(pair.Key, intermediate_product);
			}
			// Convert.ToInt32 throws OverflowException when the divisor count exceeds the int
			// range. An empty factorization gives a count of 1 and the single divisor 1.
			List<long> dividers = new List<long>(Convert.ToInt32(dividers_number));
			for (long i = 0; i < dividers_number; i++) {
				long divider = 1;
				foreach (KeyValuePair<long, long> pair in primeFactorization) {
					// Index i is read as a mixed-radix number with one digit per prime. For 12 and
					// i = 0..5, the exponent of 2 is i % 3 and the exponent of 3 is (i / 3) % 2,
					// giving 1, 2, 4, 3, 6, 12 before sorting.
					long exponent = (i / intermediate_products[pair.Key]) % (pair.Value + 1);
					for (long j = 1; j <= exponent; j++) {
						divider *= pair.Key;
					}
				}
				dividers.Add(divider);
			}
			dividers.Sort();
			return dividers;
		}

		#region Rounding
		/// <summary>
		/// <para>Prüft ob die dezimalen Zahlen entweder vollständig Null aufweisen oder nicht.</para>
		/// <para>Checks whether the decimal numbers either completely have zero or not.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die zu prüfende Zahl.</para>
		/// <para>The number to check.</para>
		/// </param>
		/// <returns>
		/// <para>True wenn der Wert null Dezimalstellen hat. Andernfalls false.</para>
		/// <para>True if the value has zero decimal parts. Otherwise false.</para>
		/// </returns>
		public static bool IsIntegralNumber(this decimal value) {
			// Decimal equality ignores scale, so 3.00m % 1 = 0.00m counts as integral. 2.5m leaves
			// 0.5m and -2.5m leaves -0.5m, and both give false.
			return ((value % decimal.One) == decimal.Zero);
		}

		/// <summary>
		/// <para>Rundet auf 0,05.</para>
		/// <para>Rounds to 0.05.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu rundende Wert.</para>
		/// <para>The value to round.</para>
		/// </param>
		/// <returns>
		/// <para>Der gerundete Wert auf 0,05. (short Version von RoundToFactor(0.05))</para>
		/// <para>The rounded value to 0.05. (short version of RoundToFactor(0.05))</para>
		/// </returns>
		public static decimal RoundToZeroFive(this decimal value) {
			return RoundToFactor(value, 0.05m);
		}

		/// <summary>
		/// <para>Rundet auf einen angegebenen Faktor.</para>
		/// <para>Rounds to a specified factor.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Der zu rundende Wert.</para>
		/// <para>The value to round.</para>
		/// </param>
		/// <param name="factor">
		/// <para>Der Faktor.</para>
		/// <para>The factor.</para>
		/// </param>
		/// <returns>
		/// <para>Der gerundete Wert auf den angegebenen Faktor.</para>
		/// <para>The rounded value to the specified factor.</para>
		/// </returns>
		public static decimal RoundToFactor(this decimal value, decimal factor) {
			// Zero is returned before the factor check, so zero with factor zero does not throw.
			if (value == decimal.Zero) return value;
			if (factor == decimal.Zero) throw new NotSupportedException("Factor zero is not supported");
			// Math.Round(decimal, int) rounds midpoints to even. With factor 0.05, 1.025 becomes
			// 20.5, then 20, giving 1.00; 1.075 becomes 21.5, then 22, giving 1.10.
			return Math.Round(value / factor, 0) * factor;
		}
		#endregion

		#region Differences and Comparisons
		/// <summary>
		/// <para>Gibt die Differenz in Prozent von zwei Zahlen.</para>
		/// <para>Gets the difference in percent of two numbers.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die Zahl.</para>
		/// <para>The number.</para>
		/// </param>
		/// <param name="compareValue">
		/// <para>Die Zahl zu welcher verglichen wird.</para>
		/// <para>The number to compare the first number with.</para>
		/// </param>
		/// <returns>Die Differenz in Prozent.</returns>
		public static double DifferenceInPercent(this double value, double compareValue) {
			// Equality is tested first, so two zeros give 0 rather than infinity.
			if (value == compareValue) {
				return 0d;
			}
			// Exactly one zero value gives positive infinity.
			if (value == 0d || compareValue == 0d) {
				return double.PositiveInfinity;
			}
			double percent = ((Math.Abs(value - compareValue) / value) * 100d);
			return Math.Abs(percent);
		}

		/// <summary>
		/// <para>Gibt die Differenz in Prozent von zwei Zahlen.</para>
		/// <para>Gets the difference in percent of two numbers.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die Zahl.</para>
		/// <para>The number.</para>
		/// </param>
		/// <param name="compareValue">
		/// <para>Die Zahl zu welcher verglichen wird.</para>
		/// <para>The number to compare the first number with.</para>
		/// </param>
		/// <returns>Die Differenz in Prozent.</returns>
		public static double DifferenceInPercent(this long value, long compareValue) {
			// Both long overloads convert to double; values beyond 2^53 lose precision in that
			// conversion.
			return DifferenceInPercent((double)value, (double)compareValue);
		}

		/// <summary>
		/// <para>Gibt die Abweichung in Prozent von zwei Zahlen.</para>
		/// <para>Gets the discrepancy in percent of two numbers.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die Zahl.</para>
		/// <para>The number.</para>
		/// </param>
		/// <param name="compareValue">
		/// <para>Die Zahl zu welcher verglichen wird.</para>
		/// <para>The number to compare the first number with.</para>
		/// </param>
		/// <returns>
		/// <para>Die Abweichung in Prozent.</para>
		/// <para>The discrepancy in percent.</para>
		/// </returns>
		public static double DiscrepancyInPercent(this double value, double compareValue) {
			if (value == compareValue) {
				return 0d;
			}
			// Exactly one zero gives 100; two zeros are caught by the equality test.
			if (value == 0d || compareValue == 0d) {
				return 100;
			}
			// Argument order does not matter: 150 and 200 give 150 / 200 = 75 %, so 25 is
			// returned.
			double min = Math.Min(value, compareValue);
			double max = Math.Max(value, compareValue);
			double percent = ((min / max) * 100d);
			return Math.Abs(100d - percent);
		}

		/// <summary>
		/// <para>Gibt die Abweichung in Prozent von zwei Zahlen.</para>
		/// <para>Gets the discrepancy in percent of two numbers.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die Zahl.</para>
		/// <para>The number.</para>
		/// </param>
		/// <param name="compareValue">
		/// <para>Die Zahl zu welcher verglichen wird.</para>
		/// <para>The number to compare the first number with.</para>
		/// </param>
		/// <returns>
		/// <para>Die Abweichung in Prozent.</para>
		/// <para>The discrepancy in percent.</para>
		/// </returns>
		public static double DiscrepancyInPercent(this long value, long compareValue) {
			return DiscrepancyInPercent((double)value, (double)compareValue);
		}
		#endregion

		#region Digits
		/// <summary>
		/// <para>Gibt die Summe der dezimalen Zahlen einer Zahl.</para>
		/// <para>Gets the sum of the decimal numbers of a number.</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die Zahl.</para>
		/// <para>The number.</para>
		/// </param>
		/// <returns>
		/// <para>Die Summe.</para>
		/// <para>The sum.</para>
		/// </returns>
		public static long GetDigitSum(this long value) {
			long sum = 0;
			// Zero and negative values skip the loop and give 0. Example: 1234 gives 4 + 3 + 2 + 1
			// = 10.
			while (value > 0) {
				sum += (value % 10);
				value /= 10;
			}
			return sum;
		}

		/// <summary>
		/// <para>Gibt die letzte dezimale Zahl einer Zahl. (x mod 10)</para>
		/// <para>Gets the last decimal number of a number. (x mod 10)</para>
		/// </summary>
		/// <param name="value">
		/// <para>Die Zahl.</para>
		/// <para>The number.</para>
		/// </param>
		/// <returns>
		/// <para>Die letzte Ziffer.</para>
		/// <para>The last digit.</para>
		/// </returns>
		public static long GetLastDigit(this long value) {
			// The C# remainder keeps the sign, so -123 gives -3.
			return (value % 10);
		}
		#endregion
	}
}
