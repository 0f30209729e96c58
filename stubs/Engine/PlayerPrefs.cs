// Stand-in for Unity's PlayerPrefs: the saved values, kept in a text file (one "key<TAB>value" a line) so that a save
// survives a restart. Its place is a setting: the environment variable PLAYERPREFS_FILE, or FilePath.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class PlayerPrefs {
		private static Dictionary<string, string> mValues;
		private static string mFilePath;

		public static string FilePath {
			get { return mFilePath ?? (mFilePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "fighting.prefs"); }
			set {
				mFilePath = value;
				mValues = null;
			}
		}

		private static Dictionary<string, string> values {
			get {
				if (mValues == null) {
					mValues = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							string[] pair = line.Split('\t');
							mValues[pair[0]] = pair[1];
						}
					}
				}
				return mValues;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string value;
			return values.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString();
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value) {
			values[key] = value;
		}

		public static void Save() {
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) {
				lines.Add(pair.Key + "\t" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}
}
