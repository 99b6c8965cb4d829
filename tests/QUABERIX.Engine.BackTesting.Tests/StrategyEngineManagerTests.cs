using System;
using System.IO;
using System.Linq;
using QUABERIX.Core;
using Xunit;

namespace QUABERIX.Engine.BackTesting.Tests
{
    public class StrategyEngineManagerTests
    {
        static StrategyEngineManagerTests()
        {
            // The Fly and IQEngine engines run on the embedded Python.
            Fly.Tests.PythonSetup.Ensure();
            // Read once, when the manager is first used; "Lean" is not in StrategyEngine.xml.
            QuaberixContext.SetConfig("AvailableStrategyEngines", "Default,Fly,Lean,FlyServer,IQEngine");
        }

        [Fact]
        public void LoadsEveryAvailableEngineOfTheShippedList()
        {
            Assert.Equal(new[] { "Fly", "FlyServer", "IQEngine" }, StrategyEngineManager.GetAvaliableEngines().ToArray());
            Assert.IsType<Fly.FlyStrategyEngine>(StrategyEngineManager.GetEngine("Fly"));
            Assert.IsType<Fly.Server.FlyStrategyEngine>(StrategyEngineManager.GetEngine("FlyServer"));
            Assert.IsType<IQEngine.IQEStrategyEngine>(StrategyEngineManager.GetEngine("IQEngine"));
            Assert.IsType<DefaultStrategyManager>(StrategyEngineManager.GetManager("Default"));
            Assert.IsType<Fly.FlyStrategyManager>(StrategyEngineManager.GetManager("Fly"));
            Assert.IsType<Fly.Server.FlyStrategyManager>(StrategyEngineManager.GetManager("FlyServer"));
            Assert.IsType<IQEngine.IQEStrategyManager>(StrategyEngineManager.GetManager("IQEngine"));
            // "Default" lists a manager only.
            Assert.Null(StrategyEngineManager.GetEngine("Default"));
        }

        [Fact]
        public void NameTheListLacksHasNoEngineOrManager()
        {
            Assert.Null(StrategyEngineManager.GetEngine("Lean"));
            Assert.Null(StrategyEngineManager.GetManager("Lean"));
            Assert.DoesNotContain("Lean", StrategyEngineManager.GetAvaliableEngines());
        }

        [Fact]
        public void SavingAStrategyGoesToItsEnginesManagerAndIsAnnounced()
        {
            // The default manager keeps its strategies in the program's Strategies folder.
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Strategies"));
            StrategyOperation? announced = null;
            StrategyOpearationEventHandler handler = op => announced = op;
            StrategyEngineManager.StrategyOperationEvent += handler;
            try
            {
                var strategy = new StrategyInfo { StrategyEngine = "Default", StrategyName = "saved", StrategyContent = "pass" };

                var id = StrategyEngineManager.SaveStrategy(strategy);

                Assert.Equal(StrategyOperation.Save, announced);
                Assert.Equal("saved", StrategyEngineManager.GetStrategy(null, id).StrategyName);
                StrategyEngineManager.DeleteStrategy(strategy);
                Assert.Null(StrategyEngineManager.GetManager("Default").GetStrategy(id));
            }
            finally
            {
                StrategyEngineManager.StrategyOperationEvent -= handler;
            }
        }
    }
}
