/*
 * Fills each public field of a type, resolved by token from this assembly's manifest module, with
 * a delegate of that same type bound to a method whose token is the field's token plus a fixed
 * constant.
 */
using System;
using System.Reflection;

namespace DelegateBinding
{
	internal class DelegateBinder
	{
		internal delegate void ObjectHandler(object o);

		internal static Module module;

		internal static void BindDelegates(int typemdt)
		{
			Type type = module.ResolveType(33554432 + typemdt);
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo fieldInfo in fields)
			{
				MethodInfo delegateMethod = (MethodInfo)module.ResolveMethod(fieldInfo.MetadataToken + 100663296);
				Delegate value = Delegate.CreateDelegate(type, delegateMethod);
				fieldInfo.SetValue(null, value);
			}
		}

		/// <summary>
		/// The static constructor sets module before BindDelegates first runs, so every token is
		/// resolved against this assembly.
		/// </summary>
		static DelegateBinder()
		{
			module = typeof(DelegateBinder).Assembly.ManifestModule;
		}
	}
}
