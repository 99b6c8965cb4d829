using System;
using System.IO;
using Xunit;

namespace Prironor.PBox.Tests
{
    public class PythonSdkTests
    {
        [Fact]
        public void TheBackTestEnginesPythonSdksShipInTheFolderPutOnPythonsPath()
        {
            // tests/Prironor.PBox.Tests/bin/<Configuration>/net48 -> Prironor.PBox/bin/<Configuration>/net48/PythonSdk,
            // which QuaberixContext.SetPythonHome adds to Python's path.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            string sdk = Path.Combine(dir.Parent.Parent.Parent.Parent.Parent.FullName, "Prironor.PBox", "bin", dir.Parent.Name, dir.Name, "PythonSdk");

            // The Fly engine imports its modules by their protected names, IQEngine its qpython package.
            foreach (string module in new[] { "110.py", "234.py", "280.py", "flysdk_core.py", "qpython/__init__.py", "qpython/keys.py" })
                Assert.True(File.Exists(Path.Combine(sdk, module)), module);
        }
    }
}
