/*
 * Tracks the latest check number for each bank account name from bill payment check results and
 * works out the next one. AssignLastCheckNumber fills AccountsList first; GetNextCheckNumber and
 * UpdateCheckNumbers then look accounts up by exact name. getRank splits a number into a text
 * prefix and its trailing digits, so numbers compare by that numeric tail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvira.Data;
using QBFC13Lib;
using net.Extensions;

namespace VeltaLix.Models
{
    public class CheckNumbers
    {
        private string _accountName;
        private const int DATE_INTERVAL = -7;
        private string _checkNumber;
        /// <summary>
        /// Entries are other CheckNumbers objects used only as name and number pairs; their own
        /// lists stay empty.
        /// </summary>
        private List<CheckNumbers> AccountsList = new List<CheckNumbers>();

        public CheckNumbers(string accountName, string checkNumber)
        {
            _accountName = accountName;
            _checkNumber = checkNumber;
        }
        
        public CheckNumbers()
        {

        }

        /// <summary>
        /// Keeps, for each account, the RefNumber with the highest trailing rank while ignoring
        /// prefixes, so "B5" replaces "A3". Checks without a bank account full name are skipped,
        /// and a first check that lacks a RefNumber stores "0".
        /// </summary>
        public void AssignLastCheckNumber(IBillPaymentCheckRetList retList)
        {
            for (int i = 0; i < retList.Count; i++)
            {
                var check = retList.GetAt(i);

                if (check.BankAccountRef.FullName != null && AccountsList.Exists(item => item._accountName == check.BankAccountRef.FullName.GetValue()))
                {
                    var existing = AccountsList.Find(item => item._accountName == check.BankAccountRef.FullName.GetValue());

                    if (check.RefNumber != null && this.getRank(existing._checkNumber) < this.getRank(check.RefNumber.GetValue()))
                    {
                        existing._checkNumber = check.RefNumber.GetValue();
                    }
                }
                else
                {
                    if (check.BankAccountRef.FullName != null)
                    {
                        var account = new CheckNumbers
                        {
                            _accountName = check.BankAccountRef.FullName.GetValue(),
                            _checkNumber = (check.RefNumber != null) ? check.RefNumber.GetValue() : "0"
                        };
                        AccountsList.Add(account);
                    }
                }
            }
        }
	    
	    public int getRank(string checkNumber)
	    {
		    string prefix;
		    return this.getRank(checkNumber, out prefix);
	    }

        /// <summary>
        /// Returns the trailing run of digits as an int and puts the text before it in prefix.
        /// "A12" reversed is "21A" and the first non-digit sits at 2, so prefix is "A" and the rank
        /// is 12. All digits gives prefix "" and the whole string; an empty input or one ending in
        /// a non-digit returns 0 with prefix left as the input.
        /// </summary>
        public int getRank(string checkNumber, out string prefix)
        {
            prefix = checkNumber;
            if (checkNumber.MakeStr() == "" || !char.IsDigit(checkNumber.Last()))
            {
                return 0;
            }

            int index = Array.FindIndex(checkNumber.Reverse().ToArray(), c => !char.IsDigit(c));

            // The last character is already known to be a digit, so index here is either -1 or at
            // least 1.
            if (index > 0)
            {
	            prefix = checkNumber.Substring(0, checkNumber.Length - index);
                return checkNumber.Substring(checkNumber.Length - index).MakeInt(0);
            }

	        prefix = "";
            return checkNumber.MakeInt(0);
        }

        /// <summary>
        /// The account must already be in AccountsList, or Find yields null and this throws. "A12"
        /// becomes "A13", "0" becomes "1", and "ABC" becomes "ABC1".
        /// </summary>
        public string GetNextCheckNumber(string accountName)
        {
            var number = AccountsList.Find(accounts => accountName == accounts._accountName)._checkNumber;
            if (char.IsDigit(number.Last()))
            {
	            string prefix;
                int rank = this.getRank(number, out prefix);
		        return prefix + (rank + 1);
            }

	        return number + "1";
        }

        /// <summary>
        /// Overwrites the stored number without comparing ranks; the account must already be
        /// listed.
        /// </summary>
        public void UpdateCheckNumbers(string accountname, string LastCheckNumber)
        {
            var number = AccountsList.Find(account => accountname == account._accountName);

            number._checkNumber = LastCheckNumber;
        }

        private void ProcessCheckNumber(string checkNumber, ref int highestNumber)
        {
            if (!string.IsNullOrEmpty(checkNumber))
            {
                int checkInt;
                if (!int.TryParse(checkNumber, out checkInt))
                {
                    throw new Exception(string.Format("Check number {0} cannot be read as an integer", checkNumber));
                }

                if (checkInt > highestNumber)
                {
                    highestNumber = checkInt;
                }
            }
        }
    }
}
