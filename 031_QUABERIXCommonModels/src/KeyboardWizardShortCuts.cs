/*
 * Data holder pairing a name and code with a list of pinyin spellings.
 */
using System.Collections.Generic;

namespace QUABERIX.Common.Models
{
    public class KeyboardWizardShortCuts
    {
        public string Name { get; set; }
        public string Code { get; set; }
        public IList<string> PinYinSpelling { get; set; }

        public KeyboardWizardShortCuts()
        {

        }

        /// <summary>
        /// Stores the caller's list reference itself, so later changes to that list show through
        /// PinYinSpelling.
        /// </summary>
        public KeyboardWizardShortCuts(string name, string code, IList<string> pinyinSpelling)
        {
            Name = name;
            Code = code;
            PinYinSpelling = pinyinSpelling;
        }
    }
}
