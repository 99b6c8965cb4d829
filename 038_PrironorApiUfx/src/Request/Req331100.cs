/*
 * Carries the parameters of request 331100 and packs them into a T2 packer. InitParams declares
 * thirteen typed fields and then adds thirteen values in matching order, binding each value to a
 * field by position alone. Unlike request 330855, the packed list starts at the operator branch
 * and carries no user token, client id or fund account. RequestID, Password and ServerKey are held
 * on the object, but only Password reaches the packer, and only through its encoded form Pwd.
 */
using Prironor.Api.Ufx.Comm;
  using Prironor.Api.Ufx.Extend;
  using Prironor.Api.Ufx.Impl;
  using Prironor.Api.Ufx.T2Conn;

  namespace Prironor.Api.Ufx.Request
  {
      public class Req331100 : IApiReq
      {
		  public int RequestID { get; set; }
		  public int OpBranchNo { get; set; }
		  public char OpEntrustWay { get; set; }
		  public string OpStation { get; set; }
		  public int BranchNo { get; set; }
		  /// <summary>
		  /// Derived from Password each time it is read, so Password must be assigned before
		  /// InitParams. The encoded bytes fill the fifth declared field, the TYPE_RAW one.
		  /// </summary>
		  public byte[] Pwd { get { return Crypto.EncodeExCSharp((Tool.PwdString2Byte(Password))); } }
		  public char PasswordType { get; set; }
		  public char InputContent { get; set; }
		  public string AccountContent { get; set; }
		  public string ContentType { get; set; }
		  public char AuthProductType { get; set; }
		  public string AuthKey { get; set; }
		  public string AuthBindStation { get; set; }
		  public string AssetProp { get; set; }
		  public string Password { get; set; }
		  public string ServerKey { get; set; }

          /// <summary>
          /// Fixed code identifying this request to callers of IApiReq. It is not itself added to
          /// the packer.
          /// </summary>
          public int FunctionID { get { return 331100; } }
          public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
          {
              packer.AddField("25247",T2PackerFieldType.TYPE_INT,16000000,4);
              packer.AddField("29519",T2PackerFieldType.TYPE_CHAR,16000000,4);
              packer.AddField("10900",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("20814",T2PackerFieldType.TYPE_INT,16000000,4);
              packer.AddField("25012",T2PackerFieldType.TYPE_RAW,16000000,4);
              packer.AddField("29503",T2PackerFieldType.TYPE_CHAR,16000000,4);
              packer.AddField("25056",T2PackerFieldType.TYPE_CHAR,16000000,4);
              packer.AddField("8260",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("8232",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("25078",T2PackerFieldType.TYPE_CHAR,16000000,4);
              packer.AddField("25116",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("25136",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("8654",T2PackerFieldType.TYPE_CHAR,16000000,4);

              // Thirteen values for the thirteen fields above, taken in the same order. For
              // example, the fourth value BranchNo is an int and meets the fourth field, declared
              // TYPE_INT. The seventh value InputContent is a char and meets the seventh field,
              // declared TYPE_CHAR. Reordering either list alone misaligns every value after the
              // change.
              packer.AddValue(OpBranchNo);
              packer.AddValue(OpEntrustWay);
              packer.AddValue(OpStation);
              packer.AddValue(BranchNo);
              packer.AddValue(Pwd);
              packer.AddValue(PasswordType);
              packer.AddValue(InputContent);
              packer.AddValue(AccountContent);
              packer.AddValue(ContentType);
              packer.AddValue(AuthProductType);
              packer.AddValue(AuthKey);
              packer.AddValue(AuthBindStation);
              packer.AddValue(AssetProp);
          }
      }

  }
