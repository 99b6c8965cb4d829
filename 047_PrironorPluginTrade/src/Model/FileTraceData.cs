/*
 * Serializable record pairing a file name with its trace setting and the tracers recorded for it.
 */
using System;
using System.Collections.Generic;
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Trade.Model
{
    [Serializable]
    public class FileTraceData
    {
        public string FileName { set; get; }
        public FileTraceSetting Setting { set; get; }
        public List<Tracer> Tracers { set; get; }
    }
}
