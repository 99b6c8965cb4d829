/*
 * Wraps one ClientAction value in a message object through its settable Action property.
 */
using System;
using System.Xml.Serialization;
namespace Prironor.DataModel.Common
{
	public class ClientActionMsg
	{
		public ClientAction Action { get; set; }
	}
}
