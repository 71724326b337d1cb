/*
 * Counts down a delay scaled by chunk size, then on each active frame raises the warning and drops
 * pooled projectiles at random intervals. These intervals shorten the longer the barrage lasts.
 * HurryUppers calls Setup when it adds the effect to a chunk, and ActiveUpdate while the player is
 * on that chunk. Deactivate clears the state so Setup can arm it again.
 */
using UnityEngine;

public class HurryUpperFallingProjectiles : HurryUpper
{

    public float countdownPerSegment;

    public float maxProjectileInterval;

    public float minProjectileInterval;

    public string projectilePrefabName;

    public bool started = false;

    public bool needsToBeAtLeastLvl = false;

    public float countDown;

    public float projectileCountDown;

    public float projectileFallingTime;

    public override void Setup(AbstractChunk onChunk)
    {
        if(started)
            return;

        started = true;
        // The chunk must be a CompositeChunk; the delay is countdownPerSegment per segment, so 2 s
        // with 5 segments gives 10 s.
        countDown = countdownPerSegment*((CompositeChunk)onChunk).segments.Count;
        // Below level 4 the delay is doubled and divided by the square root of the level: 10 s
        // becomes 20 s on level 1, about 14.1 s on level 2 and about 11.5 s on level 3.
        if(SingletonBehaviour<Levels>.Instance.currentLevel < 4){
            countDown = countDown*2/Mathf.Sqrt((float)SingletonBehaviour<Levels>.Instance.currentLevel);
        }

        projectileCountDown = GetProjectileInterval();
        projectileFallingTime = 0;
    }

    public override void Setup(int forNumber)
    {
        if(started)
            return;

        started = true;
        // Same scaling as the chunk overload, with the number in place of the segment count;
        // ResetTutorialHurryUpper passes 30.
        countDown = countdownPerSegment*(float)forNumber;
        if(SingletonBehaviour<Levels>.Instance.currentLevel < 4){
            countDown = countDown*2/Mathf.Sqrt((float)SingletonBehaviour<Levels>.Instance.currentLevel);
        }

        projectileCountDown = GetProjectileInterval();
        projectileFallingTime = 0;
    }

    public override void ActiveUpdate()
    {
        if(!started)
            return;

        // After the countdown ends, the warning is requested every frame; HurryUppers hides the
        // warning on any frame without a request.
        if(Condition()){
            SingletonBehaviour<HurryUppers>.Instance.ShowWarning();
            UpdateThrowProjectile();
        }
        else
            UpdateCountdown();
    }

    public override void Deactivate()
    {
        if(!started)
            return;

        started = false;
        countDown = 0;
        projectileCountDown = 0;
        projectileFallingTime = 0;
    }

    private bool Condition()
    {
        if(needsToBeAtLeastLvl)
            return countDown <= 0 && SingletonBehaviour<Heroes>.Instance.current.GetHeroLevel() > 1 && SingletonBehaviour<AchievementsInGameUpdate>.Instance.canLevelUp;
        return countDown <= 0;
    }

    private void UpdateThrowProjectile()
    {
        projectileFallingTime += Time.deltaTime;
        projectileCountDown -= Time.deltaTime;
        if(projectileCountDown <= 0)
        {
            // Adding instead of resetting carries any overshoot into the next interval.
            projectileCountDown += GetProjectileInterval();
            SingletonBehaviour<HurryUppers>.Instance.AddHurryUpperSpawn(SingletonBehaviour<ObjectPool>.Instance.GetObject(projectilePrefabName));
        }
    }

    private void UpdateCountdown()
    {
        countDown -= Time.deltaTime;
    }

    private float GetProjectileInterval()
    {
        // Both bounds shrink with barrage time but stay at or above half their base. With
        // minProjectileInterval 1 and maxProjectileInterval 2, after 10 s the range is 0.5 to 1.
        float clampMin = Mathf.Clamp(minProjectileInterval - 0.05f*projectileFallingTime, minProjectileInterval*0.5f, minProjectileInterval);
        float clampMax = Mathf.Clamp(maxProjectileInterval - 0.1f*projectileFallingTime, maxProjectileInterval*0.5f, maxProjectileInterval);

        return UnityEngine.Random.Range(clampMin, clampMax);
    }

}
