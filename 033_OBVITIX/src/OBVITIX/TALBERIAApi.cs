/*
 * Defines plain data carriers for an error reply, an authentication request and reply, and a user
 * login request. Each public property reads or writes one private backing field with no checking,
 * so null strings and default chars pass through unchanged. The char properties carry MarshalAs U2
 * on their getter return and setter parameter, so they marshal as 2-byte unsigned values.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
    /// <summary>
    /// Error reply: ErrorID and ErrorMsg stay 0 and null until set.
    /// </summary>
    public class TALBERIARspInfoField
    {
	    private int errorId;
	    private string errorMsg;

	    public int ErrorID
	    {
		    get
		    {
			    return errorId;
		    }
		    set
		    {
			    errorId = value;
		    }
	    }

	    public string ErrorMsg
	    {
		    get
		    {
			    return errorMsg;
		    }
		    set
		    {
			    errorMsg = value;
		    }
	    }
    }

    /// <summary>
    /// Carries the fields of an authentication request; the password is held in the object as an
    /// ordinary string.
    /// </summary>
    public class TALBERIAReqAuthenticateField
    {
	    private string accountId;
	    private string password;
	    private string appId;
	    private string authCode;

	    public string AccountID
	    {
		    get
		    {
			    return accountId;
		    }
		    set
		    {
			    accountId = value;
		    }
	    }

	    public string Password
	    {
		    get
		    {
			    return password;
		    }
		    set
		    {
			    password = value;
		    }
	    }

	    public string AppID
	    {
		    get
		    {
			    return appId;
		    }
		    set
		    {
			    appId = value;
		    }
	    }

	    public string AuthCode
	    {
		    get
		    {
			    return authCode;
		    }
		    set
		    {
			    authCode = value;
		    }
	    }
    }

    /// <summary>
    /// Holds the same account, app and code strings as the request, plus AppIDType, but no
    /// password.
    /// </summary>
    public class TALBERIARspAuthenticateField
    {
	    private string accountId;
	    private string appId;
	    private string authCode;
	    private char appIdType;

	    public string AccountID
	    {
		    get
		    {
			    return accountId;
		    }
		    set
		    {
			    accountId = value;
		    }
	    }

	    public string AppID
	    {
		    get
		    {
			    return appId;
		    }
		    set
		    {
			    appId = value;
		    }
	    }

	    public string AuthCode
	    {
		    get
		    {
			    return authCode;
		    }
		    set
		    {
			    authCode = value;
		    }
	    }

	    /// <summary>
	    /// U2 on both accessors gives the char a 2-byte unsigned native form; default(char) is
	    /// returned until a value is set.
	    /// </summary>
	    public char AppIDType
	    {
		    [return : MarshalAs(UnmanagedType.U2)]
		    get
		    {
			    return appIdType;
		    }
		    [param : MarshalAs(UnmanagedType.U2)]
		    set
		    {
			    appIdType = value;
		    }
	    }
    }

    /// <summary>
    /// Login request with account, password, application type and information, and the MAC, IP and
    /// station strings, each stored as given without any format check.
    /// </summary>
    public class TALBERIAReqUserLoginField
    {
	    private string accountId;
	    private string password;
	    private char userApplicationType;
	    private string userApplicationInfo;
	    private string macAddress;
	    private string ipAddress;
	    private string userStationInfo;

	    public string AccountID
	    {
		    get
		    {
			    return accountId;
		    }
		    set
		    {
			    accountId = value;
		    }
	    }

	    public string Password
	    {
		    get
		    {
			    return password;
		    }
		    set
		    {
			    password = value;
		    }
	    }

	    /// <summary>
	    /// Marshalled as U2, like AppIDType.
	    /// </summary>
	    public char UserApplicationType
	    {
		    [return : MarshalAs(UnmanagedType.U2)]
		    get
		    {
			    return userApplicationType;
		    }
		    [param : MarshalAs(UnmanagedType.U2)]
		    set
		    {
			    userApplicationType = value;
		    }
	    }

	    public string UserApplicationInfo
	    {
		    get
		    {
			    return userApplicationInfo;
		    }
		    set
		    {
			    userApplicationInfo = value;
		    }
	    }

	    public string MacAddress
	    {
		    get
		    {
			    return macAddress;
		    }
		    set
		    {
			    macAddress = value;
		    }
	    }

	    public string IPAddress
	    {
		    get
		    {
			    return ipAddress;
		    }
		    set
		    {
			    ipAddress = value;
		    }
	    }

	    public string UserStationInfo
	    {
		    get
		    {
			    return userStationInfo;
		    }
		    set
		    {
			    userStationInfo = value;
		    }
	    }
    }
}
