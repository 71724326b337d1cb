/*
 * Spawns a flyer after a random wait between minTime and maxTime, offsetX from the camera's x and
 * between minY and maxY above its y; each spawn schedules the next, and disabling cancels the
 * chain.
 */
using UnityEngine;

public class ToucanSpawner : MonoBehaviour
{   
    public float offsetX;
    public float minY;
    public float maxY;
    public float minTime;
    public float maxTime;

        public string flyerName;
        void OnEnable()
    {
        // Clears any pending spawn so re-enabling does not start a second chain.
        CancelInvoke();
        Invoke("SpawnToucan", GetToucanTime()); 
    }

    void SpawnToucan()
    {
        Vector3 position = new Vector3(GetOffsetX() + Chunks.Instance.camera.position.x, Random.Range(minY,maxY) + Chunks.Instance.camera.position.y, 0);
        SpecialEffects.Instance.AddFlyer(position, flyerName);
        Invoke("SpawnToucan", GetToucanTime()); 

    }

    void OnDisable(){
        if(ApplicationIsQuitting.isQuit) return;
        CancelInvoke();
    }

    private float GetToucanTime(){
        return Random.Range(minTime, maxTime);
    }

    private float GetOffsetX(){
        // On TV the horizontal offset is scaled by 1.65.
        return TVDetect.Instance.isTV ? offsetX * 1.65f : offsetX;
    }
}
