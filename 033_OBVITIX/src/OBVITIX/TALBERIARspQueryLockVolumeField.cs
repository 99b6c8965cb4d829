/*
 * Holds one lock-volume query result, repeating the request's exchange, underlying instrument and
 * lock type, and adding the account and available volume, all through plain get/set properties
 * without checks.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    public class TALBERIARspQueryLockVolumeField
    {
        private string _AccountID;
        public string AccountID
        {
            get { return _AccountID; }
            set { _AccountID = value; }
        }

        private string _ExchangeID;
        public string ExchangeID
        {
            get { return _ExchangeID; }
            set { _ExchangeID = value; }
        }

        private string _UnderlyingInstrID;
        public string UnderlyingInstrID
        {
            get { return _UnderlyingInstrID; }
            set { _UnderlyingInstrID = value; }
        }
        private char _LockType;             //锁仓类型
        public char LockType
        {
            // As in the request's LockType, the char is marked to marshal as an unsigned 16-bit
            // value in both directions.
            [return: MarshalAs(UnmanagedType.U2)]
            get { return _LockType; }
            [param: MarshalAs(UnmanagedType.U2)]
            set { _LockType = value; }
        }

        /// <summary>
        /// Stored as a double, so fractional volumes fit, and no range or sign is enforced.
        /// </summary>
        private double _AvailablePositionVolume;
        public double AvailablePositionVolume
        {
            get { return _AvailablePositionVolume; }
            set { _AvailablePositionVolume = value; }
        }


    }

}
