/*
 * Maps combination type codes to name strings through a public dictionary read by one lookup
 * method, and holds two readonly direction characters, '0' for combine and '1' for split.
 * WeaveTypeDict is a public mutable field, so entries that callers add or replace are seen by
 * later lookups.
 */
using System;
using System.Collections.Generic;

namespace Prironor.Plugin.OptComb.Model
{
    public class CombWeaveTypeInfo
    {
        /// <summary>
        /// 组合方向(0：组合，1：拆分)
        /// </summary>
        public readonly Char DirectionCombo = '0';
        /// <summary>
        /// 组合方向(0：组合，1：拆分)
        /// </summary>
        public readonly Char DirectionSplit = '1';
        /// <summary>
        /// 组合类型字典
        /// </summary>
        public Dictionary<string, string> WeaveTypeDict = new Dictionary<string, string>
        {
            {"11","CombTypeDisplay"},      
            {"921","BullSpreadType"},        {"922","BearSpreadType"},
            {"931","StrangleType"},          {"932","StraddleType"},
            {"941","JumpSpreadType"},        {"942","TimeSpreadType"},
            {"951","IronCondorType"},        {"952","PutOrCallBFSType"},
            {"961","CallRatioType"},         {"962","PutRatioType"},
            {"971","CallBackSpreadType"},    {"972","PutBackSpreadType"},
            {"981","CallRatioSpreadType"},   {"982","PutRatioSpreadType"},
            {"991","CallCalendarSpreadType"},{"992","PutCalendarSpreadType"},
            {"9A1","CallDiagonalType"},      {"9A2","PutDiagonalType"},
            {"9B1","CallOrPutDigtSpreadType"},{"9B2","BoxSpreadType"},
            {"9C1","OtherSpreadType"}
        };
        /// <summary>
        /// 根据组合类型编码获取类型名称
        /// </summary>
        /// <param name="weaveType">组合类型编码</param>
        /// <returns>类型名称</returns>
        public string GetWeaveTypeName(string weaveType)
        {
            string name = string.Empty;
            // TryGetValue writes the default value to the out variable on a miss, so an unknown
            // code such as "999" returns null rather than string.Empty, while "921" returns
            // "BullSpreadType"; a null code throws from the dictionary.
            WeaveTypeDict.TryGetValue(weaveType, out name);
            return name;
        }
    }
}
