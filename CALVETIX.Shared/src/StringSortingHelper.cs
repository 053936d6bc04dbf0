using System;
using System.Collections.Generic;
using CALVETIX.Shared.Base;

namespace CALVETIX.Shared
{
	public static class StringSortingHelper
	{
		/// <summary>
		/// Runs of digits compare by value, not char by char, so "a9" sorts before "a10".
		/// </summary>
		public static int CompareNaturally(string s1, string s2)
		{
			IEnumerator<char> itrL = s1.GetEnumerator();
			IEnumerator<char> itrR = s2.GetEnumerator();

			while (itrL.MoveNext())
			{
				// left is longer
				if (!itrR.MoveNext())
				{
					return 1;
				}

				char charL = itrL.Current;
				char charR = itrR.Current;

				// digits
				if (charL >= '0' && charL <= '9' && charR >= '0' && charR <= '9')
				{
					// A leading '0' is left out so that only significant digits decide the length
					// compare.
					string strL = charL == '0' ? string.Empty : new string(charL, 1);
					string strR = charR == '0' ? string.Empty : new string(charR, 1);

					// digit counters
					int zeroCountL = 1;
					int zeroCountR = 1;

					// left: read the number and the character that ends it
					do
					{
						charL = itrL.MoveNext() ? itrL.Current : '\0';
						if (charL != '0' || strL != string.Empty) // skip leading zeros
						{
							// The char that ends the number, or '\0' at the end of the string, is
							// appended too. It is then compared as part of strL, since it has
							// already been consumed.
							strL += charL;
						}

						zeroCountL += 1;
					}
					while (charL >= '0' && charL <= '9');

					// right: read the number and the character that ends it
					do
					{
						charR = itrR.MoveNext() ? itrR.Current : '\0';
						if (charR != '0' || strR != string.Empty) // skip leading zeros
						{
							strR += charR;
						}

						zeroCountR += 1;
					}
					while (charR >= '0' && charR <= '9');

					// if number length is equal
					if (strL.Length == strR.Length)
					{
						int ret = string.Compare(strL, strR, StringComparison.InvariantCultureIgnoreCase);
						if (ret != 0)
						{
							return ret; // numbers are unequal, so return
						}
						else // check leading zeros
						{
							// Equal values with different zero padding: more leading zeros sort
							// first. For example, "a007" vs "a7" gives -1.
							if (zeroCountL != zeroCountR)
							{
								return zeroCountL > zeroCountR ? -1 : 1;
							}
						}
					}
					else
					{
						// More significant digits means a larger number. For example, "10\0" (3)
						// vs "9\0" (2) gives 1.
						return strL.Length > strR.Length ? 1 : -1; // numbers are unequal
					}
				}
				// not digits
				else
				{
					int ret = string.Compare(new string(charL, 1), new string(charR, 1), StringComparison.InvariantCultureIgnoreCase);
					if (ret != 0)
					{
						return ret;
					}
				}
			}

			// right is longer
			if (itrR.MoveNext())
			{
				return -1;
			}

			return 0;
		}

		public static int ComparePhysicalValues(string s1, string s2)
		{
			try
			{
				ValueWithUnit valWithUnitL = (ValueWithUnit)s1;
				ValueWithUnit valWithUnitR = (ValueWithUnit)s2;

				// Different unit types are ordered by Unit and never return 0.
				if (valWithUnitL.UnitType != valWithUnitR.UnitType)
				{
					return valWithUnitL.Unit < valWithUnitR.Unit ? -1 : 1;
				}

                if (valWithUnitL.Value < valWithUnitR.Value)
                {
                    return -1;
                }
                else if (valWithUnitL.Value == valWithUnitR.Value)
                {
                    return 0;
                }
                else
                {
                    return 1;
                }
			}
			catch (ApplicationException) // value couldn't be converted to class ValueWithUnit
			{
				// Falls back to a plain culture-sensitive text compare when either string fails to
				// convert.
				return string.Compare(s1, s2);
			}
		}
	}
}
