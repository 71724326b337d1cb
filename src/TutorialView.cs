/*
 * Shows one tutorial over the platformer view. A black cover fades in to 40 percent alpha and the
 * skeleton and text scale up, while the time scale is set to zero and slider input is blocked and
 * zeroed. Hiding scales everything back down, and restores time and input only when the cover fade
 * ends. Update lets Submit dismiss a tutorial and, once per enable, triggers the walking tutorial
 * after walkingTutorialDelay.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
 
public class TutorialView : MonoBehaviour 
{
	public TutorialSkeletonAnimation skeletonAnimation;
	public Image cover;
	public float walkingTutorialDelay;
	public float walkingTutorialCountdown;

	public PlayerControlTouchHandler sliderHandler;
	public List<TranslableString> tutorialTranslations;
	public RectTransform textObject;
	public Text tutorialText;
	private bool showingTutorials;

	void OnEnable()
	{
		cover.gameObject.SetActive(false);
		skeletonAnimation.gameObject.SetActive(false);
		textObject.gameObject.SetActive(false);
		walkingTutorialCountdown = 0;
		showingTutorials = false;
	}

	public void Show(TutorialNames tutorial)
	{
		if (SingletonBehaviour<ViewSwitcher>.Instance.ActiveView() != ViewNames.PLATFORMER)
		{
			return;
		}
		cover.color = Color.black.Transparent(0);
		cover.gameObject.SetActive(true);
		// The true argument gives independent update, so these tweens keep running after the time
		// scale is set to zero below.
		cover.DOColor(Color.black.Transparent(0.4f), 0.25f).SetUpdate(UpdateType.Normal, true);
		skeletonAnimation.transform.localScale = Vector3.zero;
		skeletonAnimation.gameObject.SetActive(true);
		// Submit can dismiss only after this scale-in completes, so a press during the opening
		// tween is ignored.
		skeletonAnimation.transform.DOScale(2f, 0.25f).SetUpdate(UpdateType.Normal, true).OnComplete(() => { showingTutorials = true; });
		textObject.gameObject.SetActive(true);
		textObject.localScale = Vector3.zero;
		textObject.DOScale(1f, 0.25f).SetUpdate(UpdateType.Normal, true);
		// The list is indexed by the enum's integer value, so it needs one entry per tutorial
		// name, in enum order.
		tutorialText.text = tutorialTranslations[(int)tutorial].Get();
		skeletonAnimation.Play(tutorial);
		Time.timeScale = 0;
		sliderHandler.BlockAndZero();
	}

	public void HideTutorials()
	{
		showingTutorials = false;
		cover.DOColor(Color.black.Transparent(0), 0.25f).SetUpdate(UpdateType.Normal, true).OnComplete(() =>
		{
			Time.timeScale = 1;
			sliderHandler.Unblock();
			cover.gameObject.SetActive(false);
		});
		skeletonAnimation.transform.DOScale(0, 0.25f).SetUpdate(UpdateType.Normal, true).OnComplete(() => { skeletonAnimation.gameObject.SetActive(false); });
		textObject.DOScale(0, 0.25f).SetUpdate(UpdateType.Normal, true).OnComplete(() => { textObject.gameObject.SetActive(false); });
	}

	void Update()
	{
		if (SingletonBehaviour<HeroMovieControl>.Instance.controlledByMovie)
		{
			return;
		}
		if (Input.GetButtonDown("Submit"))
		{
			if (showingTutorials)
			{
				HideTutorials();
			}
		}
		if (walkingTutorialCountdown > walkingTutorialDelay)
		{
			return;
		}
		walkingTutorialCountdown += Time.deltaTime;
		// Time.deltaTime is zero while paused, so paused time does not count. With a delay of 3,
		// the first frame whose total passes 3 triggers the walking tutorial, and the early return
		// above stops counting from then on.
		if (walkingTutorialCountdown > walkingTutorialDelay)
		{
			ShowWalkingTutorial();
		}
	}

	private void ShowWalkingTutorial()
	{
		if (SingletonBehaviour<Tutorials>.Instance.ShouldShow(TutorialNames.WALKING) && SingletonBehaviour<Levels>.Instance.IsLevelTutorial())
		{
			SingletonBehaviour<Tutorials>.Instance.Show(TutorialNames.WALKING);
			SingletonBehaviour<Tutorials>.Instance.SaveShown(TutorialNames.WALKING);
		}
	}
}
