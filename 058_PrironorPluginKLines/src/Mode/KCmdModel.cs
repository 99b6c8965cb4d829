/*
 * Holds a constructor that, when both the code and exchange type strings are non-empty, joins them
 * into a local value and otherwise returns at once.
 */
using Prironor.Business.Core.Services;
using Prironor.DataModel.Common;
using Prironor.DataModel.KLines;

namespace Prironor.Plugin.KLines.Mode
{
    public class KCmdModel
    {
        public KCmdModel(string code, string exchangetype)
        {
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(exchangetype))
            {
                return;
            }
            var fg = code + exchangetype;
        }
    }
}
