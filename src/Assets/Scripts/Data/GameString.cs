using System.Collections.Generic;

public static class GameString {
	// column of the strings table: 0 JP, 1 EN, 2 KR, 3 CN
	private static int index = 1;
	private static Dictionary<string, string[]> table;

	public static void SetIndex(int language) {
		index = language;
	}

	// the text of key in the current language; the key itself when the table lacks it
	public static string GetString(string key) {
		if (table == null) {
			table = new Dictionary<string, string[]>();
			foreach (string[] row in GameData.loadTable("Data/GameString")) {
				table[row[0]] = row;
			}
		}
		string[] texts;
		return table.TryGetValue(key, out texts) ? texts[index + 1] : key;
	}
}
