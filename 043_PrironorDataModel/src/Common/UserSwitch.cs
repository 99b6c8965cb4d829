/*
 * Holds an account content string and a BusiType, as plain properties with no validation or
 * notification.
 */
namespace Prironor.DataModel.Common;

public class UserSwitch
{
	private string _accountContent;

	private BusiType _busi;

	public string AccountContent
	{
		get
		{
			return _accountContent;
		}
		set
		{
			_accountContent = value;
		}
	}

	public BusiType Busi
	{
		get
		{
			return _busi;
		}
		set
		{
			_busi = value;
		}
	}
}
