/*
 * Asset that holds project-wide subtitle defaults at SETTINGS_PATH; its default column delimiter
 * is Tab.
 */
using UnityEngine;

namespace SubtitleTool
{
	public class Settings : ScriptableObject {
		public const string SETTINGS_PATH = "Assets/Tools/SubtitleSystem/Settings.asset";

		public Delimiter globalDelimiter = Delimiter.Tab;
		public string pluginName = "Subtitle Tool";
		public string version = "0.1.1";
		public int maxSubtitleLength = 109;
	}
}
