/*
 * Drives one achievement card in the UI, built from an "incomplete" block with a progress bar and
 * an overlay for the completed state. Show picks a layout from the completion state: a static
 * completed card, a progress bar tweened up from the previous fraction, or a just-completed
 * animation that slides the block out, fades the overlay in and can hand over to the next
 * achievement. Fill is run at the start of most of these paths and swaps the pooled content prefab
 * inside the block. The preview methods share previewSequence and kill it before building a new
 * one. Each preview slides a block in from the right, holds, slides it out to the left and then
 * deactivates the view. The offscreen distance is 600 on TV and 300 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameObjectExtensions;

public class AchievementView : MonoBehaviour
{
	public Image aProgressFrac;
	public Text aPrize;
    
	public RectTransform incomplete;
    
	public CanvasGroup completedFade;
	public RectTransform completedFadeRectTransform;

	public Graphic fade;
   
    
	public SoundClip theSound;
	public GameObject existingPrefab;
    
    public bool doAnimations;
	Sequence s;
    /// <summary>
    /// Holds the next achievement between JustCompletedAnimation and the delayed
    /// IncompleteStateFromCache call, because Invoke can only call a method that takes no
    /// arguments.
    /// </summary>
    AbstractAchievmenet _newAchievementCache;

	/// <summary>
	/// When set, progress is read from LiveProgressFrac instead of ProgressFrac, and the flag is
	/// passed on to the fill component.
	/// </summary>
	public bool isLive;
	
	public void Show(AbstractAchievmenet achievement, float previousFrac, AchievementStates completeState, AbstractAchievmenet newAchievement = null)
	{
		
		if (s != null)
		{
			s.Kill(false);
		}
		// The tweens and the hand-over of an earlier Show would run on over the new content.
		CancelInvoke();
		incomplete.DOKill();
		completedFade.DOKill();
        
		switch (completeState)
		{
			case AchievementStates.COMPLETED:
			case AchievementStates.ALREADY_COMPLETED:
				
				// A completed achievement that has a successor plays the same hand-over animation
				// as JUST_COMPLETED.
				if (newAchievement != null)
				{
					JustCompletedAnimation(achievement, newAchievement);
				} else
				{
					CompletedState(achievement);
				}
				
				
			break;
			
			case  AchievementStates.JUST_COMPLETED:
                
				// newAchievement may be null here; the animation then ends on the completed
				// overlay with no hand-over.
				JustCompletedAnimation(achievement, newAchievement);
			break;
			
			case AchievementStates.INCOMPLETE:
			case AchievementStates.INPROGRESS:
			case AchievementStates.HIDDEN:
				
				// previousFrac is the bar's starting fill. For example, 0.25 tweens to a current
				// 0.5 over one second.
				IncompleteState(achievement, previousFrac);
			break;
			
		}
        
	}
    
	void IncompleteState(AbstractAchievmenet achievement, float prevFrac, bool animateIn = false)
	{
		Fill(achievement);
		
		completedFade.gameObject.SetActive(false);
		if (animateIn && doAnimations)
		{
			// The block is put offscreen to the right (x = 300, or 600 on TV) and slides to 0.
			// OnComplete snaps it to exact centre.
			incomplete.anchoredPosition = new Vector2(GetOffscreenAnimationDistance(), incomplete.anchoredPosition.y);
			incomplete.DOAnchorPosX(0, 1).OnComplete(()=>{PlaceInMiddle(); });
		}
		incomplete.gameObject.SetActive(true);
		// The start value is set first so the tween grows from it. Without animations, SetProgress
		// overwrites it at once.
		aProgressFrac.fillAmount = prevFrac;
		if (doAnimations)
		{
			aProgressFrac.DOFillAmount(isLive ? achievement.LiveProgressFrac() : achievement.ProgressFrac(), 1);
		} else
		{
			PlaceInMiddle();
			SetProgress(achievement);
		}
	}

	void PlaceInMiddle()
	{
		incomplete.anchoredPosition = new Vector2(0, incomplete.anchoredPosition.y);
	}


	void SetProgress(AbstractAchievmenet achievement)
	{
		aProgressFrac.fillAmount = isLive ? achievement.LiveProgressFrac() : achievement.ProgressFrac();
	}

	void CompletedState(AbstractAchievmenet achievement)
	{

		Fill(achievement);
		completedFade.gameObject.SetActive(true);
		incomplete.gameObject.SetActive(false);
		aProgressFrac.fillAmount = 1;
        completedFade.alpha = 1;
    }
    
    void IncompleteStateFromCache()
	{
		// Starts the new achievement's bar at 0 and slides its block in from the right.
		IncompleteState(_newAchievementCache, 0, true);
	}
    
	/// <summary>
	/// Timeline: at 1s the block slides left over 1s, and at 1.5s the overlay fades in over 1s.
	/// With a successor, a 0.5s fade-out starts at 2s, and the view switches to the new achievement
	/// at 2s.
	/// </summary>
	void JustCompletedAnimation(AbstractAchievmenet achievement, AbstractAchievmenet newAchievement = null)
	{
		Fill(achievement);
		completedFade.gameObject.SetActive(true);
		incomplete.gameObject.SetActive(true);
		aProgressFrac.fillAmount = 1;
        
		incomplete.DOAnchorPosX(-GetOffscreenAnimationDistance(), 1).SetDelay(1);
		completedFade.alpha = 0;
		completedFade.DOFade(1, 1).SetDelay(1.5f);

		if (newAchievement != null)
		{
			completedFade.DOFade(0, 0.5f).SetDelay(2);
			_newAchievementCache = newAchievement;
			Invoke("IncompleteStateFromCache", 2);
		}

	}
	    
    
	void Fill(AbstractAchievmenet withAchievement)
	{
        
		// Re-centres the block so an offset left by an earlier slide does not carry over.
		incomplete.anchoredPosition = new Vector2(0, incomplete.anchoredPosition.y);
        
		aPrize.text = withAchievement.prizeAmount.ToString();
		if (existingPrefab != null)
		{
			// The previous content goes back to the pool before a new one is fetched, so the block
			// holds one content child at a time.
			existingPrefab.PutBack();
		}
		string prefabname = withAchievement.GetPrefabName();
		// The pool key is the achievement's prefab name. That prefab needs an AchievementViewFill
		// component for the next call.
		existingPrefab = ObjectPool.Instance.GetObject(prefabname);
		existingPrefab.transform.SetParent(incomplete);
		existingPrefab.GetComponent<AchievementViewFill>().Fill(withAchievement, isLive);
		// SetParent keeps the world transform by default, so scale and position are reset to sit
		// at the block's origin.
		existingPrefab.transform.localScale = Vector3.one;
		(existingPrefab.transform as RectTransform).anchoredPosition = Vector2.zero;
		existingPrefab.SetActive(true);
        
	}
	
	Sequence previewSequence;
	
	/// <summary>
	/// Kill(false) stops the sequence without completing it, so the interrupted preview's
	/// OnComplete (deactivation and level-up) does not run.
	/// </summary>
	void ClearSequence()
	{
		if (previewSequence != null)
		{
			previewSequence.Kill(false);
		}
	}
	
	/// <summary>
	/// Timeline: the fade dims to 0.5 alpha while the block slides in over 0.25s, then holds 0.75s.
	/// The block then flattens, the overlay unfolds, there is a 0.25s pause, and the overlay slides
	/// out left. Finally the fade clears.
	/// </summary>
	public void JustCompletedPreview(AbstractAchievmenet achievement, bool levelUp)
	{
		ClearSequence();
		
        
		Fill(achievement);
		aProgressFrac.fillAmount = achievement.ProgressFrac();
		
		PrepareBlock(incomplete);
		
		// Scale (1,0,0) gives the overlay zero height, so the later DOScale to one unfolds it
		// vertically.
		completedFadeRectTransform.localScale = Vector3.right;
		completedFadeRectTransform.anchoredPosition = Vector3.zero;
		
		completedFade.gameObject.SetActive(true);
		
		
		if (fade != null)
		{
			fade.color = fade.color.Transparent(0f);
		}
		previewSequence = DOTween.Sequence();

		if (fade != null)
		{
			previewSequence.Append(fade.DOColor(fade.color.Transparent(0.5f), 0.25f));
		}
		// Inserted at 0 so the slide runs alongside the fade-in instead of after it.
		previewSequence.Insert(0, incomplete.DOAnchorPos(Vector3.zero, 0.25f));
		previewSequence.AppendInterval(0.75f);

		previewSequence.Append(incomplete.DOScale(Vector3.right, 0.25f));
		previewSequence.Append(completedFadeRectTransform.DOScale(Vector3.one,0.25f));
		previewSequence.AppendInterval(0.25f);
		previewSequence.Append(completedFadeRectTransform.DOAnchorPos(Vector3.left * GetOffscreenAnimationDistance(), 0.25f));
		
		if (fade != null)
		{
			previewSequence.Append(fade.DOColor(fade.color.Transparent(0.0f), 0.25f));
		}
		
		previewSequence.OnComplete(()=> 
			{
				// The level-up animation waits until the preview has fully played.
				if (levelUp)
					SingletonBehaviour<AchievementsInGameUpdate>.Instance.ActivateLevelUpAnimation();
				
				gameObject.SetActive(false);
			});
		
		if (theSound != null)
		{
			SingletonBehaviour<Sounds>.Instance.PlayUI(theSound);
		}
	}
	
	public void JustPreview(AbstractAchievmenet achievement)
	{
		// Completed achievements show the overlay with whatever it already holds; Fill is not
		// called on this path.
		if (achievement.completed)
		{
			incomplete.gameObject.SetActive(false);
			PreviewBlock(completedFadeRectTransform);
		} else
		{
			completedFade.gameObject.SetActive(false);
			Fill(achievement);
			aProgressFrac.fillAmount = achievement.ProgressFrac();
			
			PreviewBlock(incomplete);
		}
		
	
	}
	
	
	void PreviewBlock(RectTransform block)
	{
		ClearSequence();
		
		PrepareBlock(block);
	
		if (fade != null)
		{
			fade.color = fade.color.Transparent(0f);
		}
		previewSequence = DOTween.Sequence();

		if (fade != null)
		{
			previewSequence.Append(fade.DOColor(fade.color.Transparent(0.5f), 0.25f));
		}
		previewSequence.Insert(0, block.DOAnchorPos(Vector3.zero, 0.25f));
		
		
		// Holds 1.75s, slides out over 0.5s and then fades back, about 2.75s in all with a fade.
		previewSequence.AppendInterval(1.75f);
		
		previewSequence.Append(block.DOAnchorPos(Vector3.left * GetOffscreenAnimationDistance(), 0.5f));
		
		if (fade != null)
		{
			previewSequence.Append(fade.DOColor(fade.color.Transparent(0.0f), 0.25f));
		}
		
		
		previewSequence.OnComplete(()=> 
			{
				gameObject.SetActive(false);
			});
	}
	
	void PrepareBlock(RectTransform block)
	{
		block.gameObject.SetActive(true);
		// Each preview block starts offscreen to the right at full scale, which undoes the
		// flattening from JustCompletedPreview.
		block.anchoredPosition = Vector3.zero + Vector3.right * GetOffscreenAnimationDistance();
		block.localScale = Vector3.one;
	}
    
	float GetOffscreenAnimationDistance()
	{
		return SingletonBehaviour<TVDetect>.Instance.isTV ? 600 : 300;
	}
}
