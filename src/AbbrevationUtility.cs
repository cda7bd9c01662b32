using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Utility class to convert number to their abbreviated representation.</summary>
public static class AbbrevationUtility
 {
 /// <summary>
 /// Abberviation "Million".</summary>
 private const int K_MILLION = (int)1e6; // 1000000;

 /// <summary>
 /// Abberviation "Billion".</summary>
 private const int K_BILLION = (int)1e9; // 1000000000;

 /// <summary>
 /// Abberviation character for number "Million". </summary>
 private const char K_ABBREVATION_MILLION = 'M';

 /// <summary>
 /// Abberviation character for number "Billion". </summary>
 private const char K_ABBREVATION_BILLION = 'B';

 /// <summary>
 /// Dictionary containing key value pair of scalling number to their abberviation. </summary>
 private static readonly SortedDictionary<int, string> abbrevations = new SortedDictionary<int, string>
 {
 {K_MILLION, K_ABBREVATION_MILLION + ""},
 {K_BILLION, K_ABBREVATION_BILLION + ""},
 };

 /// <summary>
 /// Function to abbreviate a number to their abberviatd representation.</summary>
 /// <param name="number"> Number which is to be abbreviated</param>
 /// <returns> Abbreviated form of number</returns>
 public static string AbbreviateNumber(float number)
 {
 // SortedDictionary keeps its keys ascending, so walking backwards tests the largest unit first.
 // For example, 2,500,000,000 gives "2.5B" and not "2500M".
 for (int i = abbrevations.Count - 1; i >= 0; i--)
 {
 var pair = abbrevations.ElementAt(i);
 // The absolute value is tested, so negatives abbreviate too: -3,000,000 gives "-3M".
 if (Mathf.Abs(number) >= pair.Key)
 {
 // Rounded to two decimals, and trailing zeros drop: 1,234,567 gives "1.23M", and 1,000,000 gives
 // "1M".
 var roundedNumber = Math.Round((number / pair.Key), 2);
 return roundedNumber + pair.Value;
 }
 }

 // Values below one million come back whole, e.g. 5000 gives "5000".
 return number.ToString();
 }
 }
