/*
 * Extends the inherited response parser to also read an error message string from the unpacker
 * after the inherited fields are parsed.
 */
using System.Runtime.CompilerServices;
using Prironor.Api.Ufx.Comm;
using Prironor.Api.Ufx.Response;

namespace Prironor.Api.Ufx.VELMENIA.Response;

public class Push10000Ext : Push10000
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Parser(IT2UnPacker unPacker, IT2DataHandler t2 = null)
    {
        base.Parser(unPacker, t2);
        // Runs after the base parse, so this assignment replaces any ErrorMessage value set there.
        ErrorMessage = unPacker.GetStr(A83qES85rpywKVsjn0.aa3ZUEpaWbDgcMjtef.zgnUYztRHj2(23002), "");
    }
}
