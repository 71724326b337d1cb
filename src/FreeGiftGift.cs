/*
 * The base for gift types: each one defines what unlocking grants and which animation prefab shows
 * it.
 */
using UnityEngine;

public abstract class FreeGiftGift : MonoBehaviour
{
  public abstract void Unlock();

  public abstract string GetAnimationPrefab(); 
}
