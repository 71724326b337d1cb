/*
 * Singleton that creates, runs and stops hurry uppers per chunk and owns the shared warning.
 * AddHurryUpper takes the pooled hurry upper named by a chunk's description and maps the chunk to
 * it. PlayerNowOnChunk runs the mapped one, or the tutorial one on tutorial levels. Hurry uppers
 * call ShowWarning during a frame, and Update turns that count into showing or hiding the warning,
 * then clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HurryUppers : SingletonBehaviour<HurryUppers>
{
    /// <summary>
    /// Warning requests since the last Update; zero means no hurry upper asked for the warning this
    /// frame.
    /// </summary>
    public int warningBuffer;

    public Dictionary<AbstractChunk,HurryUpper> activeHurryUppers;

    public GameObject hurryUpperSpawnsContainer;

    public HurryUpperWarning warningObject;

    public HurryUpper tutorialHurryUpper;

    public bool hurryUppersSupressed;
    
    public void AddHurryUpper(AbstractChunk chunk, ChunkDescription description)
    {
        // An empty name means the chunk has no hurry upper.
        if(description.hurryUpperName.Length == 0)
            return;
        var upper = SingletonBehaviour<ObjectPool>.Instance.GetObject(description.hurryUpperName);
        upper.SetActive(true);
        upper.transform.SetParent(hurryUpperSpawnsContainer.transform);
        var hurryUpper = upper.GetComponent<HurryUpper>();
        hurryUpper.Setup(chunk);
        // Dictionary.Add throws if the chunk is already mapped, so a chunk can be added only once
        // until StopHurryUppers clears the map.
        activeHurryUppers.Add(chunk,hurryUpper);
    }
    
    public void SupressHurryUppers(bool doSupress)
    {
        hurryUppersSupressed = doSupress;
        if(doSupress)
            warningObject.HideInstant();
    }

    public void AddHurryUpperSpawn(GameObject spawn)
    {
        spawn.transform.SetParent(hurryUpperSpawnsContainer.transform);
        spawn.SetActive(true);
    }

    public void ShowWarning()
    {
        warningBuffer++;
    }

    public void PlayerNowOnChunk(AbstractChunk chunk)
    {
        SingletonBehaviour<Chunks>.Instance.OptimizeForChunk(chunk);

        if(SingletonBehaviour<Levels>.Instance.IsLevelTutorial())
        {
            tutorialHurryUpper.ActiveUpdate();
            return;
        }

        HurryUpper hurryUpper = null;
        // Chunks without a mapped hurry upper leave hurryUpper null and are skipped.
        activeHurryUppers.TryGetValue(chunk, out hurryUpper);
        
        if(hurryUpper != null && !SingletonBehaviour<Cheats>.Instance.disableHurryUppers)
        {
            hurryUpper.ActiveUpdate();
        }
    }

    public void StopHurryUppers()
    {
        // Hurry uppers and their spawns are parented under this container, so they go through
        // PutBackChildren here.
        hurryUpperSpawnsContainer.PutBackChildren();
        activeHurryUppers.Clear();
        tutorialHurryUpper.gameObject.SetActive(false);
    }

    public void ResetTutorialHurryUpper()
    {
        tutorialHurryUpper.Setup(30);
        tutorialHurryUpper.gameObject.SetActive(true);
    }

    #region MonoBehaviour

    protected override void Awake()
    {
        base.Awake();
        activeHurryUppers = new Dictionary<AbstractChunk, HurryUpper>();
    }

    void Update()
    {
        if(SingletonBehaviour<Fail>.Instance.isFinished)
            return;

        // Suppression wins: a frame with requests while suppressed still hides the warning.
        if(warningBuffer > 0 && !hurryUppersSupressed)
            warningObject.Show();
        if(warningBuffer == 0 || hurryUppersSupressed)
            warningObject.Hide();

        // Reset each frame, so the warning stays up only while some hurry upper keeps requesting
        // it.
        warningBuffer = 0;
    }

    #endregion

}
