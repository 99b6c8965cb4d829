/*
 * Extends QuoteCode with monitoring fields and defines value equality, so instances compare by
 * content rather than by reference. Equals and GetHashCode both use the inherited ProdCode and Mic
 * plus NumberOfHands, Signal and ContractUnit. BreedCode and IsUnderlying play no part, so two
 * models that differ only in those members compare equal and hash alike.
 */
using System.Runtime.CompilerServices;

namespace QUABERIX.Common.Models
{
    public class OptionCompositeBuildMonitorModel : QuoteCode
    {
        private int _numberOfHands;
        private OptionCompositeBuildMonitorSignalType _signal;
        private int _contractUnit;
        private string _breedCode;
        private bool _isUnderlying;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OptionCompositeBuildMonitorModel() { }

        public int NumberOfHands {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _numberOfHands; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _numberOfHands = value; }
        }
        public OptionCompositeBuildMonitorSignalType Signal {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _signal; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _signal = value; }
        }
        public int ContractUnit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _contractUnit; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _contractUnit = value; }
        }
        public string BreedCode {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _breedCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _breedCode = value; }
        }
        public bool IsUnderlying {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _isUnderlying; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _isUnderlying = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() {
            // Combines the same five members that Equals compares, so equal objects always produce
            // the same hash. XOR ignores order: NumberOfHands 3 with ContractUnit 5 hashes the
            // same as NumberOfHands 5 with ContractUnit 3, because an int hashes to its own value.
            return ProdCode.GetHashCode() ^ Mic.GetHashCode() ^ NumberOfHands.GetHashCode() ^ Signal.GetHashCode() ^ ContractUnit.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) {
            // Rejects null and any object that is not this type or a subclass of it. A subclass
            // instance can still compare equal, because only these five members are checked.
            if (!(obj is OptionCompositeBuildMonitorModel))
                return false;
            OptionCompositeBuildMonitorModel b = obj as OptionCompositeBuildMonitorModel;
            return b.ProdCode == ProdCode && b.Mic == Mic && b.NumberOfHands == NumberOfHands && b.Signal == Signal && b.ContractUnit == ContractUnit;
        }
    }
}
