/*
 * Enums shared by the adapter interfaces. They cover parameter kinds, license expiry states,
 * negative error numbers, K-line periods, market connection states, server reachability, and the
 * byte-sized subscription action and attribute codes.
 */
namespace Alnonex.Framework.Communication
{
    public enum EnumApiParamType
    {
        APT_LEVEL2_USER_INFO = 0,
        APT_CODE_SWITCH_INFO = 1,
        API_PROXY_INFO = 2
    }

    /// <summary>
    /// ES_MAX_COUNT follows the four status values and has the value 4.
    /// </summary>
    public enum ExpireStatus
    {
        ES_FAIL,
        ES_OK,
        ES_TO_EXPIRE,
        ES_EXPIRED,
        ES_MAX_COUNT
    }

    /// <summary>
    /// Every value is negative, running from -1 to -5.
    /// </summary>
    public enum H5ErrorNo
    {
        Initialed = -1,
        UnInitialed = -2,
        SubEventCountError = -3,
        SubRecvFuncError = -4,
        Authorized = -5
    }

    /// <summary>
    /// Values run from KTYPE_UNKNOWN at 0 to KTYPE_MAX at 10, and the named periods in between are
    /// 1 to 9.
    /// </summary>
    public enum KType
    {
        KTYPE_UNKNOWN,
        KTYPE_MINUTE1,
        KTYPE_MINUTE5,
        KTYPE_MINUTE15,
        KTYPE_MINUTE30,
        KTYPE_MINUTE60,
        KTYPE_MINUTE120,
        KTYPE_DAY,
        KTYPE_WEEK,
        KTYPE_MONTH,
        KTYPE_MAX
    }

    /// <summary>
    /// Values from -4 to -1 are failure states, with the Level2 login errors below MKT_FAIL. Values
    /// 0 to 6 step through creation, connection, login and initialisation, and MKT_MAX_COUNT is 7.
    /// </summary>
    public enum MarketStatus
    {
        MKT_LEVEL2_LOGIN_OTHER_ERROR = -4,
        MKT_LEVEL2_USER_MAX_ONLINE_LIMIT = -3,
        MKT_LEVEL2_USER_INFO_ERROR = -2,
        MKT_FAIL = -1,
        MKT_CREATED = 0,
        MKT_CONNECTING = 1,
        MKT_CONNECTED = 2,
        MKT_LOGINED = 3,
        MKT_INITIALIZING = 4,
        MKT_GETTINGOVERVIEW = 5,
        MKT_INITIALIZED = 6,
        MKT_MAX_COUNT = 7
    }

    public enum ServerNetStatus
    {
        NET_UNREACHABLE,
        NET_NORMAL,
        NET_TIMEOUT
    }

    /// <summary>
    /// This enum is backed by a byte like SubAttribute, as is the raw subType taken by the byte
    /// overloads of SubStock.
    /// </summary>
    public enum SubAction : byte
    {
        SUB_CANCEL = 0,
        SUB_ADD = 1,
        SUB_OVER = 2
    }

    public enum SubAttribute : byte
    {
        ATTR_DEFAULT = 0,
        ATTR_PERSISTENT = 1,
        SUBATTR_NEWONLY = 2
    }
}
