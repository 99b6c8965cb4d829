/*
 * Forwards behavior-tracking records to an IBehaviorAnalysis given to Initialize, and records
 * nothing until one is supplied. Callers can pass an event name directly. They can also pass a
 * BehaviorInfo, or a DependencyObject whose attached BehaviorInfo is read through
 * BehaviorProperties, together with a BehaviorOperationEnum that BehaviorDict maps to an event
 * name. The module-name variant appends MoudleName and, if present, ChildMoudleName pairs to the
 * parameters before taking that same lookup path.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using QUABERIX.Common.Models;

namespace QUABERIX.Core
{
    /// <summary>
    /// 行为统计Manager
    /// </summary>
    public class BehaviorAnalysisManager
    {
        /// <summary>
        /// Target of every record. It is null until Initialize runs, and each public method of this
        /// instance checks it before doing any work.
        /// </summary>
        private IBehaviorAnalysis m_behaviorAnalysis;
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="behaviorAnalysis"></param>
        public void Initialize(IBehaviorAnalysis behaviorAnalysis)
        {
            // Can be called again to replace the target; passing null turns recording off for this
            // instance.
            m_behaviorAnalysis = behaviorAnalysis;
        }

        /// <summary>
        /// 行为统计
        /// </summary>
        /// <param name="eventName">事件名称</param>
        /// <param name="behaviors">参数，一组KeyValuePair键值对</param>
        public void ReocrdBehavior(string eventName, params KeyValuePair<string, object>[] behaviors)
        {
            m_behaviorAnalysis?.ReocrdBehavior(eventName, behaviors);
        }

        /// <summary>
        /// 行为统计
        /// </summary>
        /// <param name="dependencyObject">激活行为统计附加属性依赖对象</param>
        /// <param name="behaviorOperation">行为名称</param>
        /// <param name="behaviors">参数，一组KeyValuePair键值对</param>
        public void ReocrdBehaviorInfosByDependencyObject(DependencyObject dependencyObject, BehaviorOperationEnum behaviorOperation, params KeyValuePair<string, object>[] behaviors)
        {
            // A null object is ignored instead of raising an error, just like a missing analysis
            // target.
            if (m_behaviorAnalysis == null || dependencyObject == null)
            {
                return;
            }
            BehaviorInfo behaviorInfo = BehaviorProperties.GetBehaviorInfo(dependencyObject);

            ReocrdBehaviorInfosByBehaviorInfo(behaviorInfo, behaviorOperation, behaviors);
        }


        /// <summary>
        /// 行为统计
        /// </summary>
        /// <param name="behaviorInfo">激活行为统计附加属性依赖对象BehaviorInfo</param>
        /// <param name="behaviorOperation">行为名称</param>
        /// <param name="behaviors">参数，一组KeyValuePair键值对</param>
        public void ReocrdBehaviorInfosByBehaviorInfo(BehaviorInfo behaviorInfo, BehaviorOperationEnum behaviorOperation, params KeyValuePair<string, object>[] behaviors)
        {
            if (m_behaviorAnalysis == null)
            {
                return;
            }
            // Nothing is recorded when the info is missing or its dictionary has no entry for this
            // operation, so only elements configured for that operation produce records.
            if (behaviorInfo != null && behaviorInfo.BehaviorDict != null && behaviorInfo.BehaviorDict.ContainsKey(behaviorOperation))
            {
                string eventName;
                behaviorInfo.BehaviorDict.TryGetValue(behaviorOperation, out eventName);
                // Recording goes through the QuaberixContext instance, not through this object's
                // m_behaviorAnalysis.
                QuaberixContext.BehaviorAnalysisManager.ReocrdBehavior(eventName, behaviors);
            }
        }

        /// <summary>
        /// 行为统计
        /// </summary>
        /// <param name="dependencyObject">激活行为统计附加属性依赖对象</param>
        /// <param name="behaviorOperation">行为名称</param>
        /// <param name="behaviors">参数，一组KeyValuePair键值对</param>
        public void ReocrdBehaviorInfosByDependencyObjectOnMoudleName(DependencyObject dependencyObject, BehaviorOperationEnum behaviorOperation, params KeyValuePair<string, object>[] behaviors)
        {
            if (m_behaviorAnalysis == null || dependencyObject == null)
            {
                return;
            }
            BehaviorInfo behaviorInfo = BehaviorProperties.GetBehaviorInfo(dependencyObject);

            if (behaviorInfo == null || behaviorInfo.BehaviorDict == null)
            {
                return;
            }

            // The module pairs are added only when HasMoudle is true and MoudleName is non-empty;
            // otherwise the caller's parameters pass through unchanged below.
            if (behaviorInfo.HasMoudle && !string.IsNullOrEmpty(behaviorInfo.MoudleName))
            {
                int count = string.IsNullOrEmpty(behaviorInfo.ChildMoudleName) ? 1 : 2;
                // The caller's pairs keep their order and the module pairs go at the end. For
                // example, with two pairs and a ChildMoudleName, count is 2, so the array has
                // length 4 and the module pairs land at indices 2 and 3.
                var finalParams = new KeyValuePair<string, object>[behaviors.Length + count];
                behaviors.CopyTo(finalParams, 0);

                if (count == 1)
                {
                    finalParams[behaviors.Length] = new KeyValuePair<string, object>("MoudleName", behaviorInfo.MoudleName);
                }
                else
                {
                    finalParams[behaviors.Length] = new KeyValuePair<string, object>("MoudleName", behaviorInfo.MoudleName);
                    finalParams[behaviors.Length + 1] = new KeyValuePair<string, object>("ChildMoudleName", behaviorInfo.ChildMoudleName);
                }

                // The extended array still goes through the operation lookup, so the module pairs
                // are recorded only if BehaviorDict maps this operation.
                ReocrdBehaviorInfosByBehaviorInfo(behaviorInfo, behaviorOperation, finalParams);
                return;
            }

            ReocrdBehaviorInfosByBehaviorInfo(behaviorInfo, behaviorOperation, behaviors);
        }
    }
}
