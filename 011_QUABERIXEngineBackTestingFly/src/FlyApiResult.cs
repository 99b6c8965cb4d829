/*
 * Two serializable API result shapes that carry an error number and error text, exposed to Python
 * as error_no and error_info. The generic form adds a Result payload of any type.
 */
using System;

namespace QUABERIX.Engine.BackTesting.Fly
{
    /// <summary>
    /// 通用api返回数据 - 仅含异常信息
    /// </summary>
    [Serializable]
    public class FlyApiResult
    {
        /// <summary>
        /// The parameterless constructor leaves ErrorNo at 0 and ErrorInfo null until they are set.
        /// </summary>
        public FlyApiResult() { }
        /// <summary>
        /// Fills only the two error fields.
        /// </summary>
        public FlyApiResult(int errorNo, string errorInfo) { ErrorNo = errorNo; ErrorInfo = errorInfo; }

        /// <summary>
        /// 错误编号
        /// </summary>
        [Core.Python.PyProperty("error_no")]
        public int ErrorNo { get; set; }

        /// <summary>
        /// 异常说明
        /// </summary>
        [Core.Python.PyProperty("error_info")]
        public string ErrorInfo { get; set; }
    }

    /// <summary>
    /// 通用api返回数据
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Serializable]
    public class FlyApiResult<T>
    {
        public FlyApiResult() { }
        /// <summary>
        /// Result is not assigned here, so it stays default(T): null for reference types, 0 for
        /// int.
        /// </summary>
        public FlyApiResult(int errorNo, string errorInfo) { ErrorNo = errorNo; ErrorInfo = errorInfo; }

        /// <summary>
        /// 错误编号
        /// </summary>
        [Core.Python.PyProperty("error_no")]
        public int ErrorNo { get; set; }

        /// <summary>
        /// 异常说明
        /// </summary>
        [Core.Python.PyProperty("error_info")]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// 返回的是单值或未知数据结构
        /// </summary>
        public T Result { get; set; }
    }
}
