/*
 * Serializable set of exchange bond filter criteria: market codes, string-valued category filters,
 * an integer Time array and GilCodes. The class only stores what callers assign and does no
 * validation, defaulting or cross-checking between fields. Any field left unassigned stays null.
 */
using System;
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    /// <summary>
    /// Runtime serialization works on the private backing fields, so their names and types define
    /// the stored layout.
    /// </summary>
    [Serializable]
    public class ExchangeBondParams
    {
        /// <summary>
        /// The getter hands back the stored array itself, so a caller that edits its elements
        /// changes this object's filter too.
        /// </summary>
        private string[] _markets;
        public string[] Markets
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _markets; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _markets = value; }
        }
        /// <summary>
        /// Holds free-form text. No allowed set of values is enforced here, so an empty string and
        /// null are both possible and mean different things only to the reader.
        /// </summary>
        private string _bondType;
        public string BondType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _bondType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _bondType = value; }
        }
        private string _cityInvestment;
        public string CityInvestment
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _cityInvestment; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _cityInvestment = value; }
        }
        private string _termType;
        public string TermType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _termType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _termType = value; }
        }
        private string _subjectRating;
        public string SubjectRating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _subjectRating; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _subjectRating = value; }
        }
        private string _debtRating;
        public string DebtRating
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _debtRating; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _debtRating = value; }
        }
        private string _enterpriseType;
        public string EnterpriseType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _enterpriseType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _enterpriseType = value; }
        }
        private string _creditEnhancement;
        public string CreditEnhancement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _creditEnhancement; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _creditEnhancement = value; }
        }
        private string _clause;
        public string Clause
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _clause; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _clause = value; }
        }
        private string _parValue;
        public string ParValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parValue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _parValue = value; }
        }
        private string _industry;
        public string Industry
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _industry; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _industry = value; }
        }
        private string _region;
        public string Region
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _region; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _region = value; }
        }
        /// <summary>
        /// No length, order or range is checked for these integers. They stay null until assigned,
        /// so readers must test for null before indexing.
        /// </summary>
        private int[] _time;
        public int[] Time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _time; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _time = value; }
        }
        /// <summary>
        /// Like Markets, this array is shared by reference with whoever set or read it.
        /// </summary>
        private string[] _gilCodes;
        public string[] GilCodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _gilCodes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _gilCodes = value; }
        }

        /// <summary>
        /// Leaves every string and array null, which readers must treat as "criterion not
        /// supplied".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExchangeBondParams() {}
    }
}
