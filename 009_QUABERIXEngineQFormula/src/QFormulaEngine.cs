/*
 * Wraps the QFormula native API as a formula engine for quote data. The constructor reads
 * index.xml and function.xml, plus indicators.xml if it exists, from the folder of the assembly
 * that holds QFormulaApi, and then gets a FormulaCore. The core is not given a formula index until
 * one of the InitFormulaIndex methods is called. FormulaInfo objects are cached per formula name
 * and shared by the query and CalcFormula methods. CalcFormula sets parameters, joins quote
 * arrays, runs the calculation and reads back the colon-style output variables.
 * CreateFormulaCompiler and TestFormula compile one index item, and each compiler must be released
 * after use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using QFormula;

namespace QUABERIX.Engine.QFormula
{
    [CLSCompliant(true)]
    public class QFormulaEngine
    {
        /// <summary>
        /// Key names for the quote series; no code in this class reads these constants.
        /// </summary>
        public const string DATAKEY_DATE = "DATE";
        public const string DATAKEY_TIME = "TIME";
        public const string DATAKEY_OPEN = "OPEN";
        public const string DATAKEY_HIGH = "HIGH";
        public const string DATAKEY_LOW = "LOW";
        public const string DATAKEY_CLOSE = "CLOSE";
        public const string DATAKEY_VOL = "VOL";
        public const string DATAKEY_AMOUNT = "AMOUNT";

        /// <summary>
        /// Created in the constructor; it supplies m_core and answers the variable-count queries by
        /// name.
        /// </summary>
        private QFormulaApi m_api;
        /// <summary>
        /// Used to initialise formulas from a file path, create compilers and count formulas;
        /// Dispose releases it.
        /// </summary>
        private FormulaCore m_core;
        /// <summary>
        /// Keyed by formula name and filled lazily by GetFormulaInfo; SetFormulaIndex and
        /// RemoveFormulaInfo dispose entries before dropping them.
        /// </summary>
        private Dictionary<string, FormulaInfo> m_dictFormulaInfo; //存储所有使用到的公式
        /// <summary>
        /// 公式索引文件路径
        /// </summary>
        private string m_IndexPath;
        /// <summary>
        /// 公式函数文件路径
        /// </summary>
        private string m_XmlPath;
        /// <summary>
        /// 指标属性配置
        /// </summary>
        private string m_Config;
        /// <summary>
        /// 公式周期
        /// </summary>
        private PeriodTypeWarpper m_dwPeriod;

        /// <summary>
        /// The three roots are the managed copies of the configuration; the Get methods return deep
        /// clones of them. indicatorConfig stays null when indicators.xml is absent.
        /// </summary>
        internal FormulaIndexRoot formulaIndex;
        internal FormulaFunctionRoot formulaFunction;
        internal IndicatorConfigRoot indicatorConfig;

        #region 公开属性
        /// <summary>
        /// 公式索引文件路径
        /// </summary>
        public string FormulaIndexPath
        {
            // Setting a path after construction does not reload anything; of the three paths, only
            // IndicatorConfigPath is read again, by ReloadIndicatorConfigRoot.
            get { return m_IndexPath; }
            set { m_IndexPath = value; }
        }
        /// <summary>
        /// 公式函数文件路径
        /// </summary>
        public string FormulaFunctionPath
        {
            get { return m_XmlPath; }
            set { m_XmlPath = value; }
        }
        /// <summary>
        /// 指标属性配置
        /// </summary>
        public string IndicatorConfigPath
        {
            get { return m_Config; }
            set { m_Config = value; }
        }
        /// <summary>
        /// 公式周期
        /// </summary>
        public PeriodTypeWarpper PeriodType
        {
            get { return m_dwPeriod; }
            set { m_dwPeriod = value; }
        }
#endregion


        #region 事件
        public event EventHandler FormulaChanged;
        internal void RaiseFormulaChanged()
        {
            // The null check avoids invoking the event when it has no subscribers.
            if (FormulaChanged != null)
                FormulaChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raised only by DeleteFormulaIndex.
        /// </summary>
        public event EventHandler DeleteFormula;
        internal void RaiseDeleteFormula()
        {
            if (DeleteFormula != null)
                DeleteFormula(this, EventArgs.Empty);
        }
        #endregion

        #region 构造函数
        public QFormulaEngine()
        {
            // New engines use the daily period until PeriodType is set.
            m_dwPeriod = PeriodTypeWarpper.PERIOD_DAY;
            m_dictFormulaInfo = new Dictionary<string, FormulaInfo>();

            // The configuration files must sit beside the assembly that contains QFormulaApi, not
            // the calling application.
            string baseDirectory = Path.GetDirectoryName(
                Assembly.GetAssembly(typeof(QFormulaApi)).Location);
			
            m_IndexPath = Path.Combine(baseDirectory, "index.xml");
            m_XmlPath = Path.Combine(baseDirectory, "function.xml");
            m_Config = Path.Combine(baseDirectory, "indicators.xml");

            // File.ReadAllText throws if index.xml or function.xml is missing, so only
            // indicators.xml is optional.
            formulaIndex = XmlSerializerHelper.Deserialize<FormulaIndexRoot>(File.ReadAllText(m_IndexPath, Encoding.UTF8));
            formulaFunction = XmlSerializerHelper.Deserialize<FormulaFunctionRoot>(File.ReadAllText(m_XmlPath, Encoding.UTF8));
            if (File.Exists(m_Config))
                indicatorConfig = XmlSerializerHelper.Deserialize<IndicatorConfigRoot>(File.ReadAllText(m_Config, Encoding.UTF8));

            // A deserializer result of null for either required root fails construction before any
            // native object is created.
            if (formulaIndex == null || formulaFunction == null)
                throw new ArgumentException("无效的公式配置索引文件。");
            
            // The core is obtained only after both required configuration roots have been checked.
            m_api = new QFormulaApi();
            
            m_core = m_api.GetFormulaCore();

           
        }
        #endregion

        #region 初始化公式系统
        /// <summary>
        /// 从配置 file 文件中初始化公式系统
        /// </summary>
        /// <param name="configPath"></param>
        public void InitFormulaIndexFromFile(string configPath)
        {
            // The file is parsed once for the managed copy and then read again by the native core
            // from the same path. A nonzero native code is thrown with the code appended to the
            // message.
            formulaIndex = XmlSerializerHelper.Deserialize<FormulaIndexRoot>(File.ReadAllText(configPath));
            if (formulaIndex == null) throw new ArgumentException("无效的公式索引配置文件路径。", "configPath");

            var res = m_core.InitFormula(configPath);
            if (res != 0) throw new ArgumentException("初始化公式系统失败。" + res, "configPath");
        }

        /// <summary>
        /// Only the managed function configuration is replaced; the native core is not called.
        /// </summary>
        public void InitFormulaFunctionFromFile(string configPath)
        {
            string xml = File.ReadAllText(configPath);
            InitFormulaFunctionFromXml(xml);
        }

        /// <summary>
        /// 从配置 xml 内容中初始化公式系统
        /// </summary>
        /// <param name="xml"></param>
        public void InitFormulaIndexFromXml(string xml)
        {
            formulaIndex= XmlSerializerHelper.Deserialize<FormulaIndexRoot>(xml);
            if (formulaIndex == null) throw new ArgumentException("无效的公式索引配置文件内容。", "xml");

            // Parses the text, then hands the object to the path-based initialisation below.
            this.InitFormulaIndexFromObject(formulaIndex);
        }
        public void InitFormulaFunctionFromXml(string xml)
        {
            formulaFunction = XmlSerializerHelper.Deserialize<FormulaFunctionRoot>(xml);
            if (formulaFunction == null) throw new ArgumentException("无效的公式索引配置文件内容。", "xml");
        }

        /// <summary>
        /// 从公式索引对象初始化公式系统（当前公式函数配置为默认）
        /// </summary>
        /// <param name="formulaIndexRoot">初始化公式</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void InitFormulaIndexFromObject(FormulaIndexRoot formulaIndexRoot)
        {
            formulaIndex = formulaIndexRoot;
            if (formulaIndex == null) throw new ArgumentNullException("m_indexItemRoot");

            // The native InitFormula takes only a file path, so the object is serialised as UTF-8
            // to a new temporary path first.
            string tempPath = Path.GetTempFileName() + ".xml";
            File.WriteAllText(tempPath, XmlSerializerHelper.Serialize(formulaIndexRoot), Encoding.UTF8);
            // A nonzero result is thrown with the code appended to the message.
            var result = m_core.InitFormula(tempPath);
            if (result != 0) throw new ArgumentException("初始化公式系统失败。" + result, "m_indexItemRoot");
        }
       

        /// <summary>
        /// 删除一些公式
        /// </summary>
        /// <param name="formulaIndexRoot">初始化公式</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void DeleteFormulaIndex(FormulaIndexRoot formulaIndexRoot)
        {
            // The clone keeps later changes by the caller out of the engine. The native core and
            // the FormulaInfo cache are left untouched; only DeleteFormula is raised.
            formulaIndex = formulaIndexRoot.DeepClone();
            this.RaiseDeleteFormula();
        }
        
        public void SetFormulaIndex(FormulaIndexRoot formulaIndexRoot)
        {
            // Every cached FormulaInfo is disposed and the cache is cleared, so the next
            // GetFormulaInfo for any name builds a new object. Subscribers are then told through
            // FormulaChanged.
            formulaIndex = formulaIndexRoot.DeepClone();

            //释放对象
            foreach (var v in m_dictFormulaInfo)
            {
                v.Value.Dispose();
            }
            m_dictFormulaInfo.Clear();
            RaiseFormulaChanged();
        }
        /// <summary>
        /// 从公式函数对象设置公式函数配置
        /// </summary>
        /// <param name="formulaFunctionRoot">公式函数配置</param>
        /// <exception cref="System.ArgumentNullException"></exception>
        public void InitFormulaFunctionFromObject(FormulaFunctionRoot formulaFunctionRoot)
        {
            formulaFunction = formulaFunctionRoot;
            if (formulaIndex == null) throw new ArgumentNullException();
        }
        #endregion
       
        #region 获取公式信息
        /// <summary>
        /// Returns the same instance for repeated names. Parameter values set on it by CalcFormula
        /// therefore stay in effect for later calls that use the same name.
        /// </summary>
        public FormulaInfo GetFormulaInfo(string name)
        {
            if (m_dictFormulaInfo.ContainsKey(name))
                return m_dictFormulaInfo[name];
            else
            {
                // The engine passes itself as well as the core to each new FormulaInfo.
                FormulaInfo info = new FormulaInfo(name, m_core, this);
                m_dictFormulaInfo.Add(name, info);
                return info;
            }
        }


        public FormulaIndexRoot GetFormulaIndexRoot()
        {
            return formulaIndex.DeepClone(); ;
        }

        public FormulaFunctionRoot GetFormulaFunctionRoot()
        {
            return formulaFunction.DeepClone();
        }

        public IndicatorConfigRoot GetIndicatorConfigRoot()
        {
            if (indicatorConfig == null)
                return null;
            return indicatorConfig.DeepClone();
        }

        public IndicatorItem GetIndicatorItemByName(string name)
        {
            if (indicatorConfig == null)
                return null;

            // Clones the whole configuration and returns the first item whose name matches
            // exactly, or null when no item matches.
            return indicatorConfig.DeepClone().IndicatorConfig.Items.Find(a=>a.Name==name);
        }

        public void ReloadIndicatorConfigRoot()
        {
            // If the file is missing, the previously loaded configuration, possibly null, is kept.
            if (File.Exists(this.IndicatorConfigPath))
            {
                indicatorConfig = XmlSerializerHelper.Deserialize<IndicatorConfigRoot>(File.ReadAllText(this.IndicatorConfigPath, Encoding.UTF8));
            }
        }
        #region 获取公式行情
        /// <summary>
        /// 删除一个公式
        /// </summary>
        /// <param name="name"></param>
        public void RemoveFormulaInfo(string name)
        {
            if (m_dictFormulaInfo.ContainsKey(name))
            {
                // Disposed before removal so that the native resources are not left behind once
                // the entry is gone.
                m_dictFormulaInfo[name].Dispose();
                m_dictFormulaInfo.Remove(name);
            }
        }

        public QuoteDataType GetDataTypeByName(string name)
        {
            FormulaInfo info = this.GetFormulaInfo(name);
            // Converts through int, so the result depends on QuoteDataType sharing numeric values
            // with the native type.
            return (QuoteDataType)(int)info.Calc.GetNeedDataType();
        }
        #endregion


        public int GetParamLengthByName(string name)
        {
            // Asks the API directly, so no FormulaInfo is created or cached.
            return m_api.GetFormulaVariableCount(name);
        }

        public Dictionary<string, double> GetParamByName(string name)
        {
            Dictionary<string, double> rets = new Dictionary<string, double>();
            FormulaInfo info = this.GetFormulaInfo(name);
            // Parameter names must be unique, because Dictionary.Add throws on a duplicate key.
            int count = info.Index.GetParamCount();
            for (int i = 0; i < count; i++)
            {
                rets.Add(info.Index.GetParamName(i), info.Index.GetParamValue(i));
            }
            return rets;
        }
        #endregion
        #region 所有公式信息
        /// <summary>
        /// 获取所有公式数量
        /// </summary>
        /// <returns></returns>
        public int GetFormulaCount()
        {
            // Counts what the native core holds, which may differ from the managed index list
            // returned below.
            return m_core.GetAllFormulaIndexCount();
        }

        /// <summary>
        /// 获取公式列表
        /// </summary>
        /// <returns></returns>
        public List<IndexItem> GetAllFormulaIndex()
        {
            // Returns the engine's own list, not a clone, so changes made by a caller change the
            // engine's index.
            return formulaIndex.Index.Items;
        }
        #endregion

        #region 计算公式
        /// <summary>
        /// 计算公式的最终值（用某个参数）
        /// </summary>
        /// <param name="name">公式名称</param>
        /// <param name="param">指标参数名称和参数名称</param>
        /// <param name="data">指标参数名称和行情数组</param>
        /// <returns>指标名称（根据实际值）和数值</returns>
        public Dictionary<string, double[]> CalcFormula(string name, Dictionary<string, double> param, Dictionary<string, double[]> data)
        {
            // Results hold only colon-style variables, keyed by variable name except for the
            // SetMargin formula.
            Dictionary<string, double[]> rets = new Dictionary<string, double[]>();
            FormulaInfo info = this.GetFormulaInfo(name);

            foreach (KeyValuePair<string, double> item in param)
            {
                // Parameters are applied by name, and they persist on the cached FormulaInfo.
                info.Calc.ModifyParamValue(item.Key, item.Value);
            }

            // Each quote series is joined under its key with its full array length.
            foreach (KeyValuePair<string, double[]> d in data)
            {
                //计算公式需要的行情
                info.Data.Join(d.Key, d.Value, d.Value.Length);
            }

            //处理计算
            int result = info.Calc.CalcFormula(info.Data);
            // Any nonzero calculation code aborts the call with an ApplicationException, and no
            // partial results are returned.
            if (result != 0)
                throw new ApplicationException("计算公式返回异常:" + result.ToString());

            //获取需要的值
            {
                int count = info.Calc.GetVariableCount();
                for (int i = 0; i < count; i++)
                {
                    string key = info.Calc.GetVariableName(i);
                    // Variables that are not of colon style are intermediate values and are
                    // skipped.
                    if (info.Data.GetKeyStyle(key) == QFormulaCommon.VARIABLE_COLON)
                    {
                        int size = info.Data.GetSizeByKey(key);
                        double[] arr = new double[size];
                        info.Data.GetValuesByKey(key, arr, size);
                        for (int n = 0; n < arr.Length; n++)
                        {
                            // Any value above 1E100 is reported as NaN; for example, 1E300 becomes
                            // NaN and 42.0 is kept.
                            if (arr[n] > 1E100) arr[n] = Double.NaN;
                        }
                        // For SetMargin, the key is the formula name plus the value of the i-th
                        // entry in param, taken in enumeration order, where i is the variable
                        // index. With param {a:5, b:10}, variable 1 gives "SetMargin10". param
                        // must have more entries than the highest colon-variable index, or
                        // ElementAt throws.
                        if (name == "SetMargin") //边际计算公式
                        {
                            key = name + param.ElementAt(i).Value.ToString();  //为了区分图形的key唯一，增加参数值
                            // Underscores are prefixed until the key is unique; a second
                            // "SetMargin10" becomes "_SetMargin10", and a third "__SetMargin10".
                            while (rets.ContainsKey(key))
                                key = "_" + key; //碰撞后添加_继续比较
                        }
                        rets.Add(key, arr);
                    }
                }
            }

            return rets;
        }
        #endregion
        /// <summary>
        /// Builds a compiler in this order: create it through the core, create the index from the
        /// item's name and description, replace the parameters with the item's defaults, then set
        /// the content. A failure while setting the content releases the compiler before throwing.
        /// On success the caller owns the compiler and must release it.
        /// </summary>
        FormulaCompiler CreateFormulaCompiler(IndexItem a)
        {
            FormulaCompiler compile = new FormulaCompiler();
            FormulaIndex index = new FormulaIndex();
            int result = m_core.CreateFormulaCompiler(compile);
            if (result != 0) throw new ApplicationException(string.Format("创建公式编译失败{0}:{1}", result, this.m_core.GetErrorInfo(result)));
            compile.CreateFormulaIndex(a.Name, a.Description, index);
            // Clears any parameters first, so that only the item's own parameters are added below.
            compile.RemoveAllFormulaParam();
            foreach (var p in a.Params)
            {
                compile.AddFormulaParam(p.Name, p.Default);
            }
            result = compile.SetFormulaContent(a.Content);
            if (result != 0)
            {
                compile.Release();
                throw new ApplicationException(string.Format("设置公式内容失败{0}:{1}", result, this.m_core.GetErrorInfo(result)));
            }
            return compile;
        }
        /// <summary>
        /// 测试公式是否正确，分为UI测试方法和后台公式方法
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public Tuple<int,string> TestFormula(IndexItem item)
        {
            FormulaCompiler compile=null; 
            try
            {
                compile = CreateFormulaCompiler(item);
            }
            catch (ApplicationException ex)
            { 
                // Failures while creating the compiler are reported as code -1 with the exception
                // message, not as an exception.
                return new Tuple<int,string>(-1,ex.Message);
            }
            // On a nonzero test result the error text is read, then the compiler is released.
            var result = compile.TestFormula();
            if(result!=0)
            {
                string error =compile.GetErrorInfo();
                compile.Release();
                return new Tuple<int,string>(result,error);
            }
            // Released on success as well, so both test paths free the compiler before returning.
            compile.Release();
            return new Tuple<int, string>(0, string.Empty);
        }
        /// <summary>
        /// 回收对象所占的内存 
        /// </summary>
        public void Dispose()
        {
            // Only the native core is released here; cached FormulaInfo objects are disposed only
            // through SetFormulaIndex or RemoveFormulaInfo.
            if (m_core != null)
                m_core.Release();
        }
    }
}
