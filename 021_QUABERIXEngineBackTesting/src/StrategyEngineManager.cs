/*
 * Keeps a process-wide registry of strategy engines and strategy managers keyed by engine name,
 * and routes strategy save, update, delete and lookup calls to the manager for each strategy's
 * engine. The static constructor reads StrategyEngine.xml beside the executing assembly, keeps
 * only the entries named in the AvailableStrategyEngines setting, and registers each through
 * RegisterEngine. RegisterEngine builds engine and manager objects from their assemblies by
 * reflection, but reuses an instance already loaded when an earlier registration named the same
 * class and DLL, so several names can share one object. The write operations raise
 * StrategyOperationEvent after the manager call returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using HSUCF.Log;
using QUABERIX.Core;

// ReSharper disable once CheckNamespace
namespace QUABERIX.Engine.BackTesting
{
    public static class StrategyEngineManager
    {
        #region Static Fields

        /// <summary>
        /// Maps an engine name to its loaded engine; two names map to the same instance when their
        /// engine modules match.
        /// </summary>
        private static readonly Dictionary<string, BaseStrategyEngine> CachedStrategyEngines;
        private static readonly Dictionary<string, BaseStrategyManager> CachedStrategyManagers;
        /// <summary>
        /// Holds each name that got through RegisterEngine, even one whose engine failed to load;
        /// RegisterEngine searches it for earlier entries with the same module.
        /// </summary>
        private static readonly Dictionary<string, StrategyEngineInfo> RegisteredStrategyEngines;

        #endregion

        #region Static Constructors

        static StrategyEngineManager()
        {
            // Any exception here, such as a duplicate engine name, is written to the console and
            // stops registration of the remaining names, leaving the dictionaries with whatever
            // was added before it.
            try
            {
                CachedStrategyEngines = new Dictionary<string, BaseStrategyEngine>();
                CachedStrategyManagers = new Dictionary<string, BaseStrategyManager>();
                RegisteredStrategyEngines = new Dictionary<string, StrategyEngineInfo>();

                var engines = ProcessXmlConfig(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "StrategyEngine.xml"));
                // Registration order follows this comma-separated setting, not the XML. Parts are
                // not trimmed, so with "A, B" the second name is " B", matches no entry and is
                // skipped.
                var engineNames = QuaberixContext.GetConfig("AvailableStrategyEngines").Split(',');
                for (var loop = 0; loop < engineNames.Length; loop++)
                {
                    var strategyEngine = engineNames[loop];
                    // FirstOrDefault means that when a name appears twice in the XML, only its
                    // first entry is used.
                    var engineInfo = engines.FirstOrDefault(e => e.Name == strategyEngine);
                    if (engineInfo != null)
                    {
                        RegisterEngine(engineInfo);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// A name that is already registered makes a later Add throw: the engine Add sits inside
        /// the try and is only logged, but the manager Add and the final Add let the exception out
        /// of this method.
        /// </summary>
        public static void RegisterEngine(StrategyEngineInfo engineInfo)
        {
            if (engineInfo.StrategyEngineModule != null)
            {
                // Looks for an earlier registration with the same engine class and DLL; the
                // null-conditional operators skip entries that have no engine module.
                var cachedEngineInfo =
                    RegisteredStrategyEngines.Keys.FirstOrDefault(key =>
                                                                  RegisteredStrategyEngines[key]?.StrategyEngineModule?.ClassName == engineInfo.StrategyEngineModule.ClassName &&
                                                                  RegisteredStrategyEngines[key]?.StrategyEngineModule?.DllName == engineInfo.StrategyEngineModule.DllName);

                if (cachedEngineInfo == null)
                {
                    try
                    {
                        // Takes the type whose full name equals ClassName and builds it through
                        // its public parameterless constructor. If the type, the constructor or
                        // the cast is missing, the result is null and Initialize throws; the catch
                        // logs this and nothing is cached under the name.
                        var engine = Assembly.LoadFrom(ResolveModule(engineInfo.StrategyEngineModule.DllName))
                                             .GetTypes()
                                             .FirstOrDefault(e => e.FullName == engineInfo.StrategyEngineModule.ClassName)
                                             ?.GetConstructor(Type.EmptyTypes)
                                             ?.Invoke(null) as BaseStrategyEngine;
                        engine.Initialize();
                        CachedStrategyEngines.Add(engineInfo.Name, engine);
                    }
                    catch (Exception e)
                    {
                        HsLogger.Instance.LogError($"Cannot load engine [{engineInfo.StrategyEngineModule.DllName}] for [{engineInfo.StrategyEngineModule.ClassName}]: {e}");
                    }
                }
                else
                {
                    // An earlier entry may have matched while its engine failed to load. Then no
                    // engine is cached for this name either.
                    BaseStrategyEngine engine;
                    if (CachedStrategyEngines.TryGetValue(cachedEngineInfo, out engine))
                    {
                        CachedStrategyEngines.Add(engineInfo.Name, engine);
                    }
                }
            }

            if (engineInfo.StrategyManagerModule != null)
            {
                // This branch has no try, so a manager that cannot be loaded or built ends the
                // method by exception: the name is then left out of RegisteredStrategyEngines,
                // while its engine stays cached.
                var cachedEngineInfo =
                    RegisteredStrategyEngines.Keys.FirstOrDefault(key =>
                                                                  RegisteredStrategyEngines[key]?.StrategyManagerModule?.ClassName == engineInfo.StrategyManagerModule.ClassName &&
                                                                  RegisteredStrategyEngines[key]?.StrategyManagerModule?.DllName == engineInfo.StrategyManagerModule.DllName);

                if (cachedEngineInfo == null)
                {
                    var engine = Assembly.LoadFrom(ResolveModule(engineInfo.StrategyManagerModule.DllName))
                                         .GetTypes()
                                         .FirstOrDefault(e => e.FullName == engineInfo.StrategyManagerModule.ClassName)
                                         ?.GetConstructor(Type.EmptyTypes)
                                         ?.Invoke(null) as BaseStrategyManager;
                    // The manager keeps the strategies of the engine name it is loaded for.
                    engine.StrategyEngine = engineInfo.Name;
                    engine.Initialize();
                    CachedStrategyManagers.Add(engineInfo.Name, engine);
                }
                else
                {
                    // Reuses the manager object, so its StrategyEngine keeps the first name it was
                    // loaded for. For example, if A and B name the same manager module, both keys
                    // map to one manager whose StrategyEngine is "A".
                    var engine = CachedStrategyManagers[cachedEngineInfo];
                    CachedStrategyManagers.Add(engineInfo.Name, engine);
                }
            }

            // Added last, so the duplicate searches above never match the entry being registered.
            RegisteredStrategyEngines.Add(engineInfo.Name, engineInfo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Tries, in order, an existing rooted path, then the name under the executing assembly's
        /// folder, the AppDomain base directory and the current directory. A rooted path that does
        /// not exist comes back from each Path.Combine unchanged, fails every check and is returned
        /// as given.
        /// </summary>
        private static string ResolveModule(string module)
        {
            if (Path.IsPathRooted(module) && File.Exists(module))
            {
                return module;
            }

            var innerModulePath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), module);
            if (File.Exists(innerModulePath))
            {
                return innerModulePath;
            }

            innerModulePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module);
            if (File.Exists(innerModulePath))
            {
                return innerModulePath;
            }

            innerModulePath = Path.Combine(Directory.GetCurrentDirectory(), module);
            if (File.Exists(innerModulePath))
            {
                return innerModulePath;
            }
            return module;
        }

        /// <summary>
        /// The file must hold an XmlSerializer array of StrategyEngineInfo, with root element
        /// ArrayOfStrategyEngineInfo. A missing file or any read or parse error yields an empty
        /// array without a report, so no engine gets registered.
        /// </summary>
        private static StrategyEngineInfo[] ProcessXmlConfig(string xmlConfigPath)
        {
            if (string.IsNullOrEmpty(xmlConfigPath) || !File.Exists(xmlConfigPath))
            {
                return new StrategyEngineInfo[0];
            }

            try
            {
                var serializer = new XmlSerializer(typeof(StrategyEngineInfo[]));
                using (var fileStream = File.OpenRead(xmlConfigPath))
                {
                    return serializer.Deserialize(fileStream) as StrategyEngineInfo[];
                }
            }
            catch
            {
                return new StrategyEngineInfo[0];
            }
        }

        #endregion

        #region [Core - Events]

        /// <summary>
        /// Invoked synchronously on the caller's thread; the null-conditional call skips it when
        /// there are no subscribers.
        /// </summary>
        public static event StrategyOpearationEventHandler StrategyOperationEvent;

        public static void OnStrategyOperationEvent(StrategyOperation operation)
        {
            StrategyOperationEvent?.Invoke(operation);
        }

        #endregion

        #region [Core - Engines]

        /// <summary>
        /// Lists only names whose engine loaded; a registered name whose engine failed to load is
        /// absent here.
        /// </summary>
        public static IEnumerable<string> GetAvaliableEngines()
        {
            return CachedStrategyEngines.Keys;
        }

        /// <summary>
        /// Returns null for an unknown name rather than throwing, but a null name makes ContainsKey
        /// throw ArgumentNullException.
        /// </summary>
        public static BaseStrategyEngine GetEngine(string strategyEngine)
        {
            if (!CachedStrategyEngines.ContainsKey(strategyEngine))
            {
                return null;
            }

            return CachedStrategyEngines[strategyEngine];
        }

        /// <summary>
        /// Takes whichever entry the dictionary enumerates first, or null when no engine loaded;
        /// Dictionary does not promise any order.
        /// </summary>
        public static BaseStrategyEngine GetDefaultEngine()
        {
            return CachedStrategyEngines.Values.FirstOrDefault();
        }

        #endregion

        #region [Core - Strategy]

        public static BaseStrategyManager GetManager(string strategyEngine)
        {
            if (!CachedStrategyManagers.ContainsKey(strategyEngine))
            {
                return null;
            }

            return CachedStrategyManagers[strategyEngine];
        }

        /// <summary>
        /// Returns null when no manager is registered.
        /// </summary>
        public static BaseStrategyManager GetDefaultManager()
        {
            return CachedStrategyManagers.Values.FirstOrDefault();
        }

        public static void PreloadDependency()
        {
            // ignored
        }

        #endregion

        #region [StrategyInfo CURD Operations]

        /// <summary>
        /// strategy.StrategyEngine must be a registered name, otherwise the indexer throws
        /// KeyNotFoundException and no event is raised. The event follows the manager call, so
        /// handlers see the saved state.
        /// </summary>
        public static string SaveStrategy(StrategyInfo strategy)
        {
            var id = CachedStrategyManagers[strategy.StrategyEngine].Save(strategy);
            OnStrategyOperationEvent(StrategyOperation.Save);
            return id;
        }

        public static void UpdateStrategy(StrategyInfo strategy)
        {
            CachedStrategyManagers[strategy.StrategyEngine].Update(strategy);
            OnStrategyOperationEvent(StrategyOperation.Update);
        }

        /// <summary>
        /// Only StrategyId is passed to the manager; the engine name just selects which manager
        /// gets it.
        /// </summary>
        public static void DeleteStrategy(StrategyInfo strategy)
        {
            CachedStrategyManagers[strategy.StrategyEngine].Delete(strategy.StrategyId);
            OnStrategyOperationEvent(StrategyOperation.Delete);
        }

        /// <summary>
        /// With no engine name every manager is queried; any other name must be registered or the
        /// indexer throws.
        /// </summary>
        public static IEnumerable<StrategyInfo> GetStrategies(string strategyEngine = null)
        {
            if (strategyEngine == null)
            {
                // Distinct drops repeated entries, such as one manager shared by two engine names,
                // so its strategies are not listed twice.
                return CachedStrategyManagers.Values.Distinct().SelectMany(e => e.GetStrategies());
            }

            return CachedStrategyManagers[strategyEngine].GetStrategies();
        }

        public static StrategyInfo GetStrategy(string strategyEngine, string strategyId)
        {
            // Searches every distinct manager by id in dictionary order and returns the first
            // non-null match, or null when no manager knows the id.
            foreach (var strategyMgr in CachedStrategyManagers.Values.Distinct())
            {
                var strategy = strategyMgr.GetStrategy(strategyId);
                if (strategy != null)
                {
                    return strategy;
                }
            }

            return null;
        }

        #endregion
    }
}
