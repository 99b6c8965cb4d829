/*
 * Holds one FlyLocalApi and a user identity that the strategy engine and strategy manager read on
 * every call. The static constructor runs once, before the first use of any member.
 */
using System;
using System.Runtime.CompilerServices;

namespace QUABERIX.Engine.BackTesting.Fly
{
	public static class FlyStatic
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		static FlyStatic()
		{
			// The account folder is combined under the application's base directory, and Api has
			// no setter, so this one instance serves the whole process.
			Api = new FlyLocalApi(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "account\\21"));
			UserId = "675003";
		}

		public static FlyLocalApi Api
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
		}

		public static string UserName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public static string UserId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;

			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
	}
}
