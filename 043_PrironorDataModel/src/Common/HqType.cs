/*
 * Describes one configurable Hq entry by its type, name and use flag, plus the assembly name,
 * action, full name, parameter string and ServerConfig.
 */
using System;
namespace Prironor.DataModel.Common
{
	public class HqType
	{
		public string Type { get; set; }

		public string Name { get; set; }

		public bool IsUse { get; set; }

		public string Dll { get; set; }

		public string Action { get; set; }

		public string FullName { get; set; }

		public string Parm { get; set; }

		public ServerConfig Conf { get; set; }
	}
}
