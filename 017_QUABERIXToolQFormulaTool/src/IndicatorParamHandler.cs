using System.Collections.Generic;
using QUABERIX.Engine.QFormula;

namespace QUABERIX.Tool.QFormulaTool
{
    /// <summary>
    /// 指标参数处理的委托。
    /// </summary>
    /// <param name="indicatorName">指标。</param>
    /// <param name="indicatorParams">指标参数集合。</param>
    public delegate void IndicatorParamHandler(string indicatorName, List<IndicatorParam> indicatorParams);

}
