using System;
using System.Reflection;
using System.Reflection.Emit;
using Prironor.DataModel.Hq.Request;
using Xunit;

namespace Prironor.Plugin.KLines.Tests
{
    public class StockStyleTests
    {
        public StockStyleTests()
        {
            WpfTypes.Install();
        }

        /// <summary>
        /// How far back the history request of each bar period starts.
        /// </summary>
        [Theory]
        [InlineData(KLinesType.一分钟, 0, 0, -7)]
        [InlineData(KLinesType.五分钟, 0, 0, -13)]
        [InlineData(KLinesType.十五分钟, 0, 0, -37)]
        [InlineData(KLinesType.三十分钟, 0, -3, 0)]
        [InlineData(KLinesType.六十分钟, 0, -6, 0)]
        [InlineData(KLinesType.日线, 0, -21, 0)]
        [InlineData(KLinesType.周线, -9, 0, 0)]
        [InlineData(KLinesType.月线, -26, 0, 0)]
        [InlineData(KLinesType.年线, -26, 0, 0)]
        public void GetBeginDateTime_GoesBackByPeriod(KLinesType type, int years, int months, int days)
        {
            DateTime before = DateTime.Now;
            DateTime begin = StockStyle.GetBeginDateTime(type);
            DateTime after = DateTime.Now;

            Assert.InRange(begin, before.AddYears(years).AddMonths(months).AddDays(days), after.AddYears(years).AddMonths(months).AddDays(days));
        }

        [Fact]
        public void GetBeginDateTime_UnknownPeriodLoadsNoHistory()
        {
            DateTime before = DateTime.Now;
            DateTime begin = StockStyle.GetBeginDateTime(KLinesType.十秒);

            Assert.InRange(begin, before, DateTime.Now);
        }
    }

    /// <summary>
    /// Mono has no WPF: StockStyle keeps Brush fields (PresentationCore) that its type initializer
    /// fills, so its class only loads when those types can be found. This hands Mono empty ones;
    /// no WPF code runs on the tested path.
    /// </summary>
    internal static class WpfTypes
    {
        private static Assembly _core;

        public static void Install()
        {
            lock (typeof(WpfTypes))
            {
                if (_core != null)
                {
                    return;
                }
                AssemblyBuilder core = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationCore"), AssemblyBuilderAccess.Run);
                ModuleBuilder module = core.DefineDynamicModule("PresentationCore");
                TypeBuilder color = module.DefineType("System.Windows.Media.Color", TypeAttributes.Public | TypeAttributes.Sealed | TypeAttributes.SequentialLayout, typeof(ValueType));
                DefineEmptyColor(color, "FromArgb", 4);
                DefineEmptyColor(color, "FromRgb", 3);
                TypeBuilder brush = module.DefineType("System.Windows.Media.Brush", TypeAttributes.Public | TypeAttributes.Abstract);
                ConstructorBuilder brushCtor = brush.DefineDefaultConstructor(MethodAttributes.Family);
                TypeBuilder solid = module.DefineType("System.Windows.Media.SolidColorBrush", TypeAttributes.Public, brush);
                ILGenerator il = solid.DefineConstructor(MethodAttributes.Public, CallingConventions.Standard, new Type[] { color }).GetILGenerator();
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Call, brushCtor);
                il.Emit(OpCodes.Ret);
                color.CreateType();
                brush.CreateType();
                solid.CreateType();
                _core = core;
                AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "PresentationCore" ? _core : null;
            }
        }

        /// <summary>Color.FromArgb/FromRgb handing back an empty colour.</summary>
        private static void DefineEmptyColor(TypeBuilder color, string name, int bytes)
        {
            Type[] args = new Type[bytes];
            for (int i = 0; i < bytes; i++)
            {
                args[i] = typeof(byte);
            }
            ILGenerator il = color.DefineMethod(name, MethodAttributes.Public | MethodAttributes.Static, color, args).GetILGenerator();
            il.DeclareLocal(color);
            il.Emit(OpCodes.Ldloca_S, (byte)0);
            il.Emit(OpCodes.Initobj, color);
            il.Emit(OpCodes.Ldloc_0);
            il.Emit(OpCodes.Ret);
        }
    }
}
