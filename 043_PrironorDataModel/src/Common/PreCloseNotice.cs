/*
 * Carries a key, caption, message and WPF button set for a message box.
 */
using System.Windows;

namespace Prironor.DataModel.Common;

public class PreCloseNotice
{
	public string PrimaryKey;

	public string Caption;

	public string Message;

	public MessageBoxButton MsgBtn;
}
