/*
 * Tests saving, loading and deleting a game slot through the scene's buttons, and loading a save
 * over pooled crate prefabs. Each test builds a fresh scene on its own data folder. It drives the
 * scene with clicks and waits, then reads slot labels from PersistenceSavesList. The first test
 * passes the returned folder to a second build, so the slot has to come back from the file on
 * disk.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavesTests {
	static GameObject Box => GameObject.Find("Box");
	static Transform Crates => GameObject.Find("Crates").transform;
	/// <summary>
	/// Slot indexes from zero while the labels count from one, so Slot(1) reads "2. ...".
	/// </summary>
	static string Slot(int i) => PersistenceSavesList.Instance.saves[i];

	[Fact]
	public void SaveListLoadAndDeleteASlotThroughTheButtons() {
		string data = TestScene.Build();
		var comp = Box.GetComponent<SomeSavableComp>();
		Box.transform.position = new Vector3(1, 2);
		Box.GetComponent<SpriteRenderer>().color = new Color32(10, 20, 30, 255);
		comp.book = "saved";
		// SaveSlot1 selects index 1, which is stored as persistence1.sav (see the check after the
		// delete).
		TestScene.Do("click SaveSlot1", "click SaveGame", "wait 0.1");
		Assert.Equal("2. ENTITIES: 6", Slot(1));
		Assert.Equal("1. NO GAME SAVED", Slot(0));

		// A new scene reads the slot back from the file.
		TestScene.Build(data);
		comp = Box.GetComponent<SomeSavableComp>();
		// Disabling the component before loading is what lets the load be seen to enable it again.
		comp.enabled = false;
		TestScene.Do("click SaveSlot1", "click LoadGame", "wait 0.1");
		Assert.Equal(new Vector3(1, 2), Box.transform.position);
		Assert.Equal(new Color32(10, 20, 30, 255), (Color32)Box.GetComponent<SpriteRenderer>().color);
		Assert.Equal("saved", comp.book);
		Assert.True(comp.enabled);

		TestScene.Do("click DeleteGame", "wait 0.1");
		Assert.Equal("2. NO GAME SAVED", Slot(1));
		Assert.False(File.Exists(Path.Combine(data, "persistence1.sav")));
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void LoadPutsBackPooledPrefabsAndRespawnsTheSavedOnes() {
		TestScene.Build();
		var first = Crates.GetChild(0).gameObject;
		first.transform.position = new Vector3(7, 1);
		Crates.GetChild(1).gameObject.SetActive(false);
		TestScene.Do("click SaveGame");

		// This crate is taken from the pool after the save, so the load must put it back and leave
		// only the two saved crates.
		var extra = ObjectPool.Instance.GetObject(SavesScene.CratePrefab);
		extra.transform.SetParent(Crates);
		extra.SetActive(true);
		first.transform.position = Vector3.zero;
		TestScene.Do("click LoadGame", "wait 0.1");

		var crates = Crates.Cast<Transform>().ToArray();
		Assert.Equal(2, crates.Length);
		Assert.All(crates, c => Assert.Equal(SavesScene.CratePrefab, c.GetComponent<PrefabLink>().prefabPath));
		Assert.Equal(new[] { true, false }, crates.Select(c => c.gameObject.activeSelf));
		Assert.Equal(new Vector3(7, 1), crates[0].position);
		Assert.Empty(Debug.errors);
	}

	[Fact]
	public void SlotsPastTheListAndEmptySlotsChangeNothing() {
		string data = TestScene.Build();
		// Slot 3 is past the list, so no file is written.
		Persistence.Instance.SaveGame(3);
		Assert.False(File.Exists(Path.Combine(data, "persistence3.sav")));

		Box.transform.position = new Vector3(5, 5);
		// Slot 2 was never saved, so loading and deleting it must leave the box and its label
		// untouched.
		TestScene.Do("click SaveSlot2", "click LoadGame", "click DeleteGame", "wait 0.1");
		Assert.Equal(new Vector3(5, 5), Box.transform.position);
		Assert.Equal("3. NO GAME SAVED", Slot(2));
		Assert.Empty(Debug.errors);
	}
}
