using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Prironor.Persistence;
using Xunit;

namespace Prironor.Persistence.Database.SqlLite.Tests
{
    /// <summary>
    /// Runs the tests in a fresh folder that holds the local database, created from the schema.
    /// </summary>
    public class LocalDb : IDisposable
    {
        private readonly string _oldDir = Environment.CurrentDirectory;

        public string Dir { get; } = Path.Combine(Path.GetTempPath(), "localdb-" + Guid.NewGuid().ToString("N"));

        public LocalDb()
        {
            Directory.CreateDirectory(Dir);
            Environment.CurrentDirectory = Dir;
            new CreateDBService().CreateDB();
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = _oldDir;
            try { Directory.Delete(Dir, true); } catch (IOException) { }
        }
    }

    [CollectionDefinition("LocalDb")]
    public class LocalDbCollection : ICollectionFixture<LocalDb>
    {
    }

    /// <summary>
    /// Stands in for an interface: records each call and answers with an empty value.
    /// </summary>
    public class CallRecorder<T> : RealProxy
    {
        public readonly List<IMethodCallMessage> Calls = new List<IMethodCallMessage>();

        public CallRecorder() : base(typeof(T)) { }

        public T Instance => (T)GetTransparentProxy();

        public List<object[]> ArgsOf(string method)
        {
            lock (Calls) return Calls.Where(c => c.MethodName == method).Select(c => c.Args).ToList();
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            lock (Calls) Calls.Add(call);
            Type type = ((MethodInfo)call.MethodBase).ReturnType;
            object value = type == typeof(void) ? null
                : type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }
}
