/*
 * Shows one of three coin counts in a UI text, refreshing on enable and whenever the polled value
 * changes, with an optional punch-scale effect.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CoinNumberDisplay : MonoBehaviour {

	public CoinNumberTypes coinsToDisplay;
	public Text coinDisplay;
	public bool dontAnimate;
	public string addText;
	
	/// <summary>
	/// Holds the value last written; Update compares against it so the text and the animation are
	/// redone only on change.
	/// </summary>
	private int lastDisplay = -1;
	
	void OnEnable()
	{
		UpdateCoins(GetNumber(coinsToDisplay));
	}
	
	void Update()
	{
		int now = GetNumber(coinsToDisplay);
		if (lastDisplay != now) UpdateCoins(now);
	}
	
	private void UpdateCoins(int withNumber)
	{
		coinDisplay.text = addText + withNumber.ToString();
		if (dontAnimate == false)
		coinDisplay.transform.DOPunchScale(Vector3.one * 1.4f, 0.25f, 1, 1).OnComplete(() => {
			coinDisplay.transform.localScale = Vector3.one;
		});
		lastDisplay = withNumber;
	}
	
	/// <summary>
	/// E.g. total 120, session 15 and achievements 5 give THIS_GAME 20, TOTAL 120 and
	/// TOTAL_BEFORE_THIS_GAME 100; any other type gives 0.
	/// </summary>
	private int GetNumber(CoinNumberTypes ofType)
	{
		switch (ofType) {
			case CoinNumberTypes.THIS_GAME:
				return (int)Coins.Instance.coinsInSession + (int)Coins.Instance.coinsFromIngameAchievements;
			case CoinNumberTypes.TOTAL:
				return (int)Coins.Instance.coinsTotal;
			case CoinNumberTypes.TOTAL_BEFORE_THIS_GAME:
				return (int)Coins.Instance.coinsTotal - (int)Coins.Instance.coinsInSession - (int)Coins.Instance.coinsFromIngameAchievements;
		}
		return 0;
	}
}
