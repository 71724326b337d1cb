// The scene's objects for issue 12 (blank art): a Persistence with its savable objects, a list of save slots
// (SaveSlot0..2, each a button whose label shows the slot) and the SaveGame, LoadGame and DeleteGame buttons,
// which act on the chosen slot.
using UnityEngine;
using UnityEngine.UI;

public static class SavesScene {
	public const string CratePrefab = "Saves/Crate";

	public static void Build() {
		var root = Scene.Add("Saves", null);
		var persistence = Scene.Add("Persistence", root.transform, typeof(Persistence), typeof(PersistenceSavesList), typeof(MakeObjects));
		persistence.GetComponent<PersistenceSavesList>().maxSaves = 3;

		// The savable objects: a box (position, colour, a savable behaviour) and a container of pooled crates.
		var saved = Scene.Add("Saved", root.transform);
		var box = Scene.Add("Box", saved.transform, typeof(SpriteRenderer), typeof(SavableTransform), typeof(SavableSpriteRenderer), typeof(SomeSavableComp));
		box.GetComponent<SavableSpriteRenderer>().toSave = box.GetComponent<SpriteRenderer>();
		var crates = Scene.Add("Crates", saved.transform, typeof(PersistencePrefabLoader));
		var crate = new GameObject("Crate", typeof(SavableTransform));
		Resources.Register(CratePrefab, crate);
		for (int i = 0; i < 2; i++) {
			var c = Object.Instantiate(crate, crates.transform);
			c.name = crate.name;
			c.transform.position = new Vector3(4 + 2 * i, 0);
			c.LinkPrefab(CratePrefab);
		}
		var p = persistence.GetComponent<Persistence>();
		p.makeObjectsLink = persistence.GetComponent<MakeObjects>();
		p.savableObjects = new[] { saved };

		for (int i = 0; i < 3; i++) {
			int slot = i;
			Button("SaveSlot" + i, root, () => PersistenceSavesList.Instance.currentSave = slot).AddComponent<SaveSlotLabel>().slot = slot;
		}
		Button("SaveGame", root, () => Persistence.Instance.SaveGame(PersistenceSavesList.Instance.currentSave));
		Button("LoadGame", root, () => Persistence.Instance.LoadGame(PersistenceSavesList.Instance.currentSave));
		Button("DeleteGame", root, () => Persistence.Instance.DeleteGame(PersistenceSavesList.Instance.currentSave));
	}

	static GameObject Button(string name, GameObject parent, UnityEngine.Events.UnityAction onClick) {
		var go = Scene.Add(name, parent.transform, typeof(RectTransform), typeof(Button), typeof(Text));
		go.GetComponent<Button>().onClick.AddListener(onClick);
		go.GetComponent<Text>().text = name;
		return go;
	}
}

// A slot's label in the list: its description from PersistenceSavesList, marked when it is the chosen slot.
public class SaveSlotLabel : MonoBehaviour {
	public int slot;

	void LateUpdate() {
		var list = PersistenceSavesList.Instance;
		GetComponent<Text>().text = (list.currentSave == slot ? "> " : "  ") + list.saves[slot];
	}
}
