/*
 * Turns whole and decimal numbers into Urdu words and swaps ASCII digits in numbers and date
 * strings for Eastern Arabic digit characters. Each of the four conversion methods stores its
 * result in a public field as well as returning it. UrduDecimalToWords reuses UrduToWords for both
 * the whole part and the two-digit paisa part, and UrduToWords calls itself for every
 * thousands-style group.
 */
using System;

namespace FenneLor
{
   internal class UrduClass
    {
        /// <summary>
        /// Written on every return of UrduToWords, recursive ones included; the outermost call
        /// writes last, so after a direct call it holds the full result, but after
        /// UrduDecimalToWords with paisa it holds only the paisa words.
        /// </summary>
        public string FinalWord = "";
        /// <summary>
        /// Stays unset when UrduDecimalToWords gets zero; for a negative input it holds the words
        /// without the minus prefix, because only the inner recursive call assigns it.
        /// </summary>
        public string decimal_words;
        public string urduNumber = "";
        public string urdu_date = "";

        /// <summary>
        /// Splits the number into groups of 1,000,000, 1,000 and 100, each spelled recursively,
        /// then spells the last two digits from the table. Example: 2,345 gives "دو ہزار" + "تین
        /// سو" + "پینتالیس", each part after the first set off by a space.
        /// </summary>
        public string UrduToWords(Int64 number)
        {
            // Recursive calls never pass zero, since each group is checked to be above zero first,
            // so this word only appears for a zero top-level input.
            if(number==0) return "صفر";
            // Math.Abs(long.MinValue) throws OverflowException, so that one value cannot be
            // spelled.
            if (number < 0) return "مائنس " + UrduToWords(Math.Abs(number));

            string words = "";

            // The quotient is not capped at 999 and is spelled recursively, so 2,500,000,000
            // becomes the words for 2500 followed by this group's word.
            if ((number / 1000000) > 0)
            {
                words += UrduToWords(number / 1000000) + " دس لاکھ";
                number %= 1000000;
            }

            if ((number / 1000) > 0)
            {
                // A space is added only when earlier parts exist, so the result never starts with
                // a space.
                if (words != "") words += " ";
                words += UrduToWords(number / 1000) + " ہزار";
                number %= 1000;
            }

            if ((number / 100) > 0)
            {
                if (words != "") words += " ";
                words += UrduToWords(number / 100) + " سو";
                number %= 100;
            }
            // What remains here is 1 to 99.
            if (number > 0)
            {
                if (words != "")  words += " ";
                // Indexed directly by the value, so position n holds the word for n.
                string[] unitsMap = { "صفر", "ایک", "دو", "تین", "چار", "پانچ", "چھ", "سات", "آٹھ", "نو", "دس", "گیارہ", "بارہ", "تیرہ", "چودہ", "پندرہ", "سولہ", "سترہ", "اٹھارہ", "انیس",
                                    "بیس","اکیس","باایس","تےایس","چوبیس","پچیس","چھببیس","ستاایس","اٹایس","انتیس",
                                    "تیس","اکتیس","بتیس","تینتیس","چوتیس","پینتیس","چھتیس","سنتیس","اٹھتیس","انتالیس",
                                    "چالیس","اکتالیس","بیالیس","تینتالیس","چوالیس","پینتالیس","چھیالیس","سینتالیس","اٹھتالیس","انچاس",
                                    "پچاس","اکاون","باون","تریپن","چون","پچپن","چھپن","ستاون","اٹھاون","انسٹھ",
                                    "ساٹھ","اکسٹھ","باسٹھ","ترسٹھ","چوسٹھ","پینسٹھ","چھیاسٹھ","سڑساٹھ","اٹھسٹھ","انهتر",
                                    "ستر","اکھتر","بھتر","تھتر","چوھتر","پچھتر","چھہتر","ستتر","اٹھتر","اناسي",
                                    "اسی","اکاسي","بیاسي","تراسي","چوراسي","پچھاسي","چھیاسي","ستاسي","اٹھاسي","نواسي",
                                    "نوے","اکانوے","بانوے","ترانوے","چورانوے","پچانوے","چھیانوے","ستانوے", "اٹھانوے", "ننانوے" };
                // Indexed by the tens digit, number / 10.
                string[] lastDigitMap = { "صفر", "دس", "بیس", "تیس", "چالیس", "پچاس", "ساٹ", "ستر", "اسی", "نوے"};

                // Below 20 and 21 to 99 all read unitsMap; only 20 falls through to the final
                // branch.
                if (number < 20) words += unitsMap[number];

                else if (number == 21) words += unitsMap[number];
                else if (number == 22) words += unitsMap[number];
                else if (number == 23) words += unitsMap[number];
                else if (number == 24) words += unitsMap[number];
                else if (number == 25) words += unitsMap[number];
                else if (number == 26) words += unitsMap[number];
                else if (number == 27) words += unitsMap[number];
                else if (number == 28) words += unitsMap[number];
                else if (number == 29) words += unitsMap[number];
                else if (number == 30) words += unitsMap[number];
                else if (number == 31) words += unitsMap[number];
                else if (number == 32) words += unitsMap[number];
                else if (number == 33) words += unitsMap[number];
                else if (number == 34) words += unitsMap[number];
                else if (number == 35) words += unitsMap[number];
                else if (number == 36) words += unitsMap[number];
                else if (number == 37) words += unitsMap[number];
                else if (number == 38) words += unitsMap[number];
                else if (number == 39) words += unitsMap[number];
                else if (number == 40) words += unitsMap[number];
                else if (number == 41) words += unitsMap[number];
                else if (number == 42) words += unitsMap[number];
                else if (number == 43) words += unitsMap[number];
                else if (number == 44) words += unitsMap[number];
                else if (number == 45) words += unitsMap[number];
                else if (number == 46) words += unitsMap[number];
                else if (number == 47) words += unitsMap[number];
                else if (number == 48) words += unitsMap[number];
                else if (number == 49) words += unitsMap[number];
                else if (number == 50) words += unitsMap[number];
                else if (number == 51) words += unitsMap[number];
                else if (number == 52) words += unitsMap[number];
                else if (number == 53) words += unitsMap[number];
                else if (number == 54) words += unitsMap[number];
                else if (number == 55) words += unitsMap[number];
                else if (number == 56) words += unitsMap[number];
                else if (number == 57) words += unitsMap[number];
                else if (number == 58) words += unitsMap[number];
                else if (number == 59) words += unitsMap[number];
                else if (number == 60) words += unitsMap[number];
                else if (number == 61) words += unitsMap[number];
                else if (number == 62) words += unitsMap[number];
                else if (number == 63) words += unitsMap[number];
                else if (number == 64) words += unitsMap[number];
                else if (number == 65) words += unitsMap[number];
                else if (number == 66) words += unitsMap[number];
                else if (number == 67) words += unitsMap[number];
                else if (number == 68) words += unitsMap[number];
                else if (number == 69) words += unitsMap[number];
                else if (number == 70) words += unitsMap[number];
                else if (number == 71) words += unitsMap[number];
                else if (number == 72) words += unitsMap[number];
                else if (number == 73) words += unitsMap[number];
                else if (number == 74) words += unitsMap[number];
                else if (number == 75) words += unitsMap[number];
                else if (number == 76) words += unitsMap[number];
                else if (number == 77) words += unitsMap[number];
                else if (number == 78) words += unitsMap[number];
                else if (number == 79) words += unitsMap[number];
                else if (number == 80) words += unitsMap[number];
                else if (number == 81) words += unitsMap[number];
                else if (number == 82) words += unitsMap[number];
                else if (number == 83) words += unitsMap[number];
                else if (number == 84) words += unitsMap[number];
                else if (number == 85) words += unitsMap[number];
                else if (number == 86) words += unitsMap[number];
                else if (number == 87) words += unitsMap[number];
                else if (number == 88) words += unitsMap[number];
                else if (number == 89) words += unitsMap[number];
                else if (number == 90) words += unitsMap[number];
                else if (number == 91) words += unitsMap[number];
                else if (number == 92) words += unitsMap[number];
                else if (number == 93) words += unitsMap[number];
                else if (number == 94) words += unitsMap[number];
                else if (number == 95) words += unitsMap[number];
                else if (number == 96) words += unitsMap[number];
                else if (number == 97) words += unitsMap[number];
                else if (number == 98) words += unitsMap[number];
                else if (number == 99) words += unitsMap[number];

                else
                {
                    // Reached only for 20: 20 / 10 = 2 selects lastDigitMap[2], and 20 % 10 = 0
                    // skips the hyphenated unit.
                    words += lastDigitMap[number / 10];
                    if ((number % 10) > 0)
                        words +=  "-" + unitsMap[number % 10];
                }
            }

            // Storing the result on every return is why FinalWord ends up holding whichever call
            // finished last.
            return FinalWord = words;
        }

        /// <summary>
        /// Spells the whole part, then adds two decimal places as paisa; for 12.345 the whole part
        /// is 12, the fraction 0.345 times 100 is 34.5, truncated to 34 paisa.
        /// </summary>
        public string UrduDecimalToWords(decimal number)
        {
            // Any zero decimal, such as 0.00, also equals 0 here.
            if (number == 0)
                return "صفر";

            if (number < 0)
                return "مائنس " + UrduDecimalToWords(Math.Abs(number));
            string wordsPrefix = "";
             // The cast truncates toward zero and throws OverflowException for values beyond the
             // long range.
             long beforeDigit =(long) number;

            decimal leftNumber = number - beforeDigit;

            decimal afterDigit = leftNumber * 100;
            long paisa = (long)afterDigit;
          
            wordsPrefix = UrduToWords(beforeDigit);

            // Digits past the second decimal place are dropped, so 5.004 gives 0 paisa and only
            // the whole-part words, while 0.5 gives the zero word, the joining word, then the
            // words for 50 and the paisa word.
            if (paisa > 0)
            {
                wordsPrefix += " اور ";
                wordsPrefix += UrduToWords(paisa) + " پیسے";
            }


            return decimal_words = wordsPrefix;
        }

        /// <summary>
        /// Convert.ToString uses the current culture, so the decimal separator and any trailing
        /// zeros of the decimal's scale, as in 1.50, stay in the text and only ASCII digit
        /// characters are swapped.
        /// </summary>
        public string EnglishNumberToUrduNumber(decimal number)
        {
            string numberText = System.Convert.ToString(number);
           

            String result = "";
            // The replacement chain works on the whole text, not on ch, so the value after the
            // loop equals the value after any single iteration.
            foreach (var ch in numberText)
            {  
                  
                // The replacement digits are not ASCII, so a later Replace in the chain never
                // changes the output of an earlier one.
                result = numberText.Replace("0", "٠").Replace("1", "١").Replace("2", "٢").Replace("2", "٢").Replace("3", "٣").Replace("4", "۴").Replace("5", "۵").Replace("6", "۶").Replace("7", "٧").Replace("8", "٨").Replace("9", "٩");

            }

            
            return urduNumber= result;
        }

        /// <summary>
        /// A null date throws NullReferenceException when the foreach starts, so callers must pass
        /// a string.
        /// </summary>
        public string EnglishDateToUrduDate(string date)
        {
            // Each pass converts the whole date, including its separators, which are left as they
            // are. An empty date gives "".
            urdu_date = "";
            foreach (var ch in date)
            {
                urdu_date = date.Replace("0", "٠").Replace("1", "١").Replace("2", "٢").Replace("2", "٢").Replace("3", "٣").Replace("4", "۴").Replace("5", "۵").Replace("6", "۶").Replace("7", "۷").Replace("8", "٨").Replace("9", "٩");
            }

            return urdu_date;
        }
    }
}
