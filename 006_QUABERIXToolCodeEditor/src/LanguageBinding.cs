/*
 * Keeps a process-wide table of language configurations keyed by language name. A language must be
 * registered here before any CodeEditor can switch to it through the ChangeLanguage extension.
 * ChangeLanguage rejects unknown names and re-initializes the editor only when the name differs
 * from its current language.
 */
using QUABERIX.Common.Controls;
using System;
using System.Collections.Generic;

namespace QUABERIX.Tool.CodeEditor
{
	public static class LanguageBinding
	{
		public static Dictionary<string, LanguageBindingConfig> _languages;

		static LanguageBinding()
		{
			_languages = new Dictionary<string, LanguageBindingConfig>();
		}

		public static IEnumerable<string> GetSupportedLanguage()
		{
			return _languages.Keys;
		}

		public static void RegisterLanguage(LanguageBindingConfig config)
		{
			// A duplicate name throws rather than overwrites, so the first registration for a name
			// stays in effect.
			if (_languages.ContainsKey(config.Language))
			{
				throw new ArgumentException(config.Language + "语言绑定已被注册.");
			}
			_languages.Add(config.Language, config);
		}

		public static void ChangeLanguage(this CodeEditor editor, string language)
		{
			if (!_languages.ContainsKey(language))
			{
				throw new ArgumentException(language + "绑定语言未被支持.");
			}

			// Asking for the language the editor already has does nothing, so Initialize does not
			// run again.
			if (editor.Language != language)
			{
				var config = _languages[language];
				editor.Initialize(language);
			}
		}
	}

	public class LanguageBindingConfig
    {
        public string Language { get; set; }
        public ModuleInfo CompletionServiceModule { get; set; }
        public ModuleInfo DiagnosticServiceModule { get; set; }
        public ModuleInfo HighlightServiceModule { get; set; }
    }

    public class ModuleInfo
    {
        public string DllName { get; set; }
        public string ClassName { get; set; }
    }
}
