/*
 * Plain data holder for a lock-volume query request, carrying exchange, underlying instrument and
 * lock type through get/set properties that do no validation, so null or empty values pass
 * unchanged.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    public class  TALBERIAReqQueryLockVolumeField
    {
  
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
             // The getter's return and the setter's parameter are both marked to marshal the char
             // as an unsigned 16-bit value.
             [return: MarshalAs(UnmanagedType.U2)]
             get { return _LockType; }
             [param: MarshalAs(UnmanagedType.U2)]
             set { _LockType = value; }
         }
    }

}
