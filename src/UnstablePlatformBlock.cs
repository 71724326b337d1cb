/*
 * One crumbling block: it shakes its sprite in a loop, and on collapse hides the sprite, plays
 * break particles for 0.7 s and plays a block sound. Enabling kills tweens and restores rotation,
 * sprite and shake state, so a reused block starts intact.
 */
using UnityEngine;
using DG.Tweening;
using SVGImporter;

public class UnstablePlatformBlock : MonoBehaviour 
{
	public SVGRenderer sprite;

	public Transform begin;
	public Transform end;

	public ParticleSystem breaking;
	public bool isShaking;

	private void OnEnable()
	{
		StopShake();
		transform.DOKill();
		transform.rotation = Quaternion.identity;
		sprite.enabled = true;
		breaking.Stop();
	}

	public void Set(int layer)
	{		
		sprite.sortingOrder = layer;
	}


	public void StartShake()
	{
		isShaking = true;
		sprite.transform.DOShakePosition(1 , 0.1f , 10 , 90 , false , true ).SetLoops(-1 , LoopType.Yoyo);
	}

	public void StopShake()
	{
		sprite.transform.DOKill();
		// Returns the sprite to its unshaken spot once the shake tween is killed.
		sprite.transform.localPosition = Vector3.zero;
		isShaking = false;
	}

	public void StartCollapse()
	{
		StopShake();
		sprite.enabled = false;
		breaking.Play();

		Invoke("StopCollapse" , 0.7f);

		Sounds.Instance.PlayBlockSound(this.gameObject);
	}

	private void StopCollapse()
	{
		breaking.Stop();
	}	
}
