/*
 * Holds the inputs of request 330855 as settable properties and writes them into a T2 packer.
 * InitParams first declares nine typed fields and then appends nine values in the same order, so
 * each value is bound to a field only by its position. The plain-text Password is never packed;
 * only its encoded form Pwd is sent. RequestID is kept on the object but is not written by
 * InitParams.
 */
using Prironor.Api.Ufx.Comm;
  using Prironor.Api.Ufx.Extend;
  using Prironor.Api.Ufx.Impl;
  using Prironor.Api.Ufx.T2Conn;

  namespace Prironor.Api.Ufx.Request
  {
      public class Req330855 : IApiReq
      {
		  public int RequestID { get; set; }
		  public string UserToken { get; set; }
		  public int OpBranchNo { get; set; }
		  public char OpEntrustWay { get; set; }
		  public string OpStation { get; set; }
		  public int BranchNo { get; set; }
		  public string ClientId { get; set; }
		  public string FundAccount { get; set; }
		  /// <summary>
		  /// Computed anew on every read. Password goes through Tool.PwdString2Byte and then
		  /// Crypto.EncodeExCSharp, so Password must be set before InitParams runs. The result
		  /// fills the TYPE_RAW field.
		  /// </summary>
		  public byte[] Pwd { get { return Crypto.EncodeExCSharp((Tool.PwdString2Byte(Password))); } }
		  public char DealFlag { get; set; }
		  public string Password { get; set; }

          public int FunctionID { get { return 330855; } }
          public void InitParams(IT2Packer packer, IT2DataHandler t2 = null)
          {
              packer.AddField("21501",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("25247",T2PackerFieldType.TYPE_INT,16000000,4);
              packer.AddField("29519",T2PackerFieldType.TYPE_CHAR,16000000,4);
              packer.AddField("10900",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("20814",T2PackerFieldType.TYPE_INT,16000000,4);
              packer.AddField("11532",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("55321",T2PackerFieldType.TYPE_STRING,16000000,4);
              packer.AddField("25012",T2PackerFieldType.TYPE_RAW,16000000,4);
              packer.AddField("58270",T2PackerFieldType.TYPE_CHAR,16000000,4);

              // Values line up one-to-one with the AddField calls above. For example, the eighth
              // value Pwd fills the eighth field, the TYPE_RAW one. Adding or moving a field
              // without moving its value shifts every later value into the wrong field and type.
              packer.AddValue(UserToken);
              packer.AddValue(OpBranchNo);
              packer.AddValue(OpEntrustWay);
              packer.AddValue(OpStation);
              packer.AddValue(BranchNo);
              packer.AddValue(ClientId);
              packer.AddValue(FundAccount);
              packer.AddValue(Pwd);
              packer.AddValue(DealFlag);
          }
      }

  }
