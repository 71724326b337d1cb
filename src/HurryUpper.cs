/*
 * Base for per-chunk pressure effects: Setup arms one and ActiveUpdate runs it. Disabling the
 * object calls Deactivate unless the application is quitting.
 */
using UnityEngine;

public abstract class HurryUpper : MonoBehaviour
{

    public abstract void ActiveUpdate();

    public abstract void Setup(AbstractChunk onChunk);

    public abstract void Setup(int forNumber);

    public abstract void Deactivate();

    void OnDisable()
    {
        if(ApplicationIsQuitting.isQuit)
            return;

        Deactivate();
    }

}
