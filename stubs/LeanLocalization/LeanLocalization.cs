// Stand-in for Lean Localization, written from the game's calls: phrases come from Localization.txt
// beside the program, one "name = text" a line. Not Lean's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace Lean
{
	public class LeanLocalization
	{
		static Dictionary<string, string> phrases;

		/// <summary>The phrase of that name, or null when there is none.</summary>
		public static string GetTranslationText(string name)
		{
			if (phrases == null)
			{
				phrases = new Dictionary<string, string>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) phrases[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
				}
			}
			return phrases.TryGetValue(name, out string text) ? text : null;
		}
	}
}
