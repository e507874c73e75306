using UnityEngine;
using System.Collections.Generic;

public class AchievementConfig : ScriptableObject {

	[System.Serializable]
	public class Definition {
		public string id;			//string id of achievement, i.e. greedy-pug
		[TooltipAttribute("Remember about namespaces!")]
		public string iosId;		//separate id string for iOS, as these requies unique prefix... too bad for AB-testing
		public string androidId;	//separate id string for Android, as these requies unique prefix
	}

	public List<Definition> achievements = new List<Definition>();

	/// <summary>
	/// Filled lazily by Init; when two definitions share an id, the first one in the list wins.
	/// </summary>
	public Dictionary<string, Definition> achievementConfigMap = new Dictionary<string, Definition>();

	public void Init() {
		foreach (var def in achievements) {
			if (!achievementConfigMap.ContainsKey(def.id)) {
				achievementConfigMap.Add(def.id, def);
			}

		}
	}

	public string GetPlatformDependentId(string achievementId) {
		// An empty map triggers Init, so with an empty achievements list Init runs again on every
		// call.
		if (achievementConfigMap.Count == 0) {
			Init();
		}
		AchievementConfig.Definition def;
		if (achievementConfigMap.TryGetValue (achievementId, out def)) {
			// Returns iosId when running on iOS, otherwise the Android id.
			return Application.platform == RuntimePlatform.IPhonePlayer ? def.iosId : def.androidId;
		}
		Debug.LogError ("Achievement: " + achievementId + " not found in definition!");
		// Returns null for an unknown id, so callers must handle null before reporting.
		return null;
	}
}
