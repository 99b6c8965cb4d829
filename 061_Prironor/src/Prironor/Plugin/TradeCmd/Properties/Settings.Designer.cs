namespace Prironor.Plugin.TradeCmd.Properties
{
	using System.CodeDom.Compiler;
	using System.Configuration;
	using System.Runtime.CompilerServices;

	[GeneratedCode( "Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0" )]
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static Settings defaultInstance;

		public static Settings Default
		{
			[MethodImpl( MethodImplOptions.NoInlining )]
			get
			{
				return Settings.defaultInstance;
			}
		}

		[MethodImpl( MethodImplOptions.NoInlining )]
		static Settings()
		{
			Settings.defaultInstance = ( Settings )SettingsBase.Synchronized( new Settings() );
		}
	}
}
