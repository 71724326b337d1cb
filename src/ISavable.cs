/// <summary>
/// A component whose state Persistence saves into a slot and feeds back on load.
/// </summary>
public interface ISavable {
	string DumpSavable();
	void FeedSavable(string saveData);
	// Tells apart components of one type on the same object.
	int GetComponentIndex();
}
