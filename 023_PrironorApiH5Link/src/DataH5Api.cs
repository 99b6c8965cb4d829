/*
 * Declares a delegate type for callbacks taking an object and flag.
 */
using System;

namespace Prironor.Api.H5Link
{
    /// <summary>
    /// Invocations that omit isEnd pass true.
    /// </summary>
    public delegate void ResponseCallback(Object obj, bool isEnd = true);
}
