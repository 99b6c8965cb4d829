/*
 * Fills each public field of a type, chosen by row number in the manifest module, with a delegate
 * to a method resolved from that field's own metadata token; the static constructor captures the
 * module before any binding call uses it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace DelegateBinding
{
	internal class DelegateFieldBinder
	{
		internal static Module manifestModule;

		public delegate void ObjectCallback(object o);
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		static DelegateFieldBinder()
		{
			Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
			DelegateFieldBinder.manifestModule = typeof(DelegateFieldBinder).Assembly.ManifestModule;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DelegateFieldBinder()
		{
			Kuee3iJt2fIa1oqNJi.JeDSVrYdP7NBLAHlqY.m3brwQBz4eP7Z();
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void BindDelegateFields(int typemdt)
		{
			// Adding 0x02000000, the TypeDef table tag, turns a row number such as 5 into the type
			// token 0x02000005.
			Type type = DelegateFieldBinder.manifestModule.ResolveType(33554432 + typemdt);
			FieldInfo[] fields = type.GetFields();
			MethodInfo method_info;
			for (int i = 0; i < fields.Length; i++)
			{
				method_info = (MethodInfo)DelegateFieldBinder.manifestModule.ResolveMethod(fields[i].MetadataToken + 100663296);
				// Each field must be static, since no target object is passed; the resolved type
				// itself serves as the delegate type.
				fields[i].SetValue(null, Delegate.CreateDelegate(type, method_info));
			}
		}
	}
}
