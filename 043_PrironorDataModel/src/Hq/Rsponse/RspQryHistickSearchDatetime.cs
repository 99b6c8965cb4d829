/*
 * Holds a record made of a code and HqTypeCode, a start and end date-time range, a start position,
 * a flag, and a trade's time, price, amount, balance, count and direction. Every property keeps
 * its value through the inherited GetValue and SetValue helpers, passing itself as a lambda. The
 * static ConvertToQuoteSnapshot copies part of a record into a new QuoteSnapshot.
 */
using HSUCF.WPF.Core;
using QUABERIX.Common.Models;
using System;
using System.Runtime.CompilerServices;

namespace Prironor.DataModel.Hq.Rsponse
{
    public class RspQryHistickSearchDatetime : ViewModelBase
    {
        public string Code
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => Code); }
            set { SetValue(() => Code, value); }
        }
        public string HqTypeCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => HqTypeCode); }
            set { SetValue(() => HqTypeCode, value); }
        }

        public ulong StartDateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => StartDateTime); }
            set { SetValue(() => StartDateTime, value); }
        }
        public ulong EndDateTime
        {

            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => EndDateTime); }
            set { SetValue(() => EndDateTime, value); }
        }

        /// <summary>
        /// 调用api的起始索引
        /// </summary>
        public uint StartPos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => StartPos); }
            set { SetValue(() => StartPos, value); }
        }

        public short AllDateFlag
        {
           [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => AllDateFlag); }
            set { SetValue(() => AllDateFlag, value); }
        }

        public uint Data
        {
           [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => Data); }
            set { SetValue(() => Data, value); }
        }


        public uint BusinessTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => BusinessTime); }
            set { SetValue(() => BusinessTime, value); }
        }

        public uint HqPx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => HqPx); }
            set { SetValue(() => HqPx, value); }
        }



        public ulong BusinessAmount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => BusinessAmount); }
            set { SetValue(() => BusinessAmount, value); }
        }


        public ulong BusinessBalance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => BusinessBalance); }
            set { SetValue(() => BusinessBalance, value); }
        }

        public uint BusinessCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => BusinessCount); }
            set { SetValue(() => BusinessCount, value); }
        }
        /// <summary>
        /// 0委买1委卖
        /// </summary>
        public int BusinessDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => BusinessDirection); }
            set { SetValue(() => BusinessDirection, value); }
        }

        /// <summary>
        /// Amount is a signed Int64 while BusinessAmount is an unsigned ulong, the same pairing of
        /// types as on CandleGrp.
        /// </summary>
        public Int64 Amount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GetValue(() => Amount); }
            set { SetValue(() => Amount, value); }
        }
        /// <summary>
        /// Copies only the code, the date range, the traded amount and the balance. HqPx, BusinessTime,
        /// BusinessCount, BusinessDirection and Amount are not carried into the snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static QuoteSnapshot ConvertToQuoteSnapshot(RspQryHistickSearchDatetime histick)
        {
            // A null histick throws NullReferenceException at the first property read below;
            // otherwise a fresh snapshot is built on each call and histick itself is not modified.
            QuoteSnapshot snap = new QuoteSnapshot();
            ((QuoteCode)snap).ProdCode = histick.Code;
            // The ulong date-times are cast to int with no range check, so a value above
            // int.MaxValue does not carry over as the same number.
            snap.StartTradeDate = (int)histick.StartDateTime;
            snap.EndTradeDate = (int)histick.EndDateTime;
            // The snapshot's TotalAmount is filled from BusinessAmount.
            snap.TotalAmount = histick.BusinessAmount;
            snap.TotalBalance = histick.BusinessBalance;

            // The values are copied at call time, so later changes to histick do not reach the
            // returned snapshot.
            return snap;
        }
    }
}
