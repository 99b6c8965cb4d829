/*
 * Login request holding an operator ID, a password, an application type and info, and MAC and IP
 * address strings. Each value sits behind a property that only reads or writes its private field.
 */
using System.Runtime.InteropServices;

namespace CMDBridge
{
  public class TALBERIAReqUserLoginField
  {
    private string operatorId;
    private string password;
    private char userApplicationType;
    private string userApplicationInfo;
    private string macAddress;
    private string ipAddress;

    public string OperatorID
    {
      get
      {
        return this.operatorId;
      }
      set
      {
        this.operatorId = value;
      }
    }

    public string Password
    {
      get
      {
        return this.password;
      }
      set
      {
        this.password = value;
      }
    }

    /// <summary>
    /// This char is marked U2 on both accessors, so when marshalled it crosses as a two-byte
    /// unsigned value, unlike the one-byte sbyte codes of the other records.
    /// </summary>
    public char UserApplicationType
    {
      [return: MarshalAs(UnmanagedType.U2)] get
      {
        return this.userApplicationType;
      }
      [param: MarshalAs(UnmanagedType.U2)] set
      {
        this.userApplicationType = value;
      }
    }

    public string UserApplicationInfo
    {
      get
      {
        return this.userApplicationInfo;
      }
      set
      {
        this.userApplicationInfo = value;
      }
    }

    public string MacAddress
    {
      get
      {
        return this.macAddress;
      }
      set
      {
        this.macAddress = value;
      }
    }

    public string IPAddress
    {
      get
      {
        return this.ipAddress;
      }
      set
      {
        this.ipAddress = value;
      }
    }
  }
}
