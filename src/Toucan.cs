/*
 * Flies the bird left at a random speed chosen on enable, with a scale interpolated linearly from
 * that speed. It returns to the pool once it is destroyOffset behind the Chunks camera, or 1.65
 * times that on TV.
 */
using UnityEngine;
using Spine.Unity;
using GameObjectExtensions;

public class Toucan : MonoBehaviour
{
    public float minSpeed;
    public float maxSpeed;

    public float destroyOffset;

    public float nowSpweed;

    public float minScale;
    public float maxScale;

    public SkeletonAnimation skeleton;

    void OnEnable()
    {
        nowSpweed = Random.Range(minSpeed, maxSpeed);

        float scale = minScale + (maxScale - minScale) * ((nowSpweed - minSpeed) / (maxSpeed - minSpeed));

        transform.localScale = Vector3.one * scale;
    }

    void Update()
    {
        transform.position = transform.position
                    + (Vector3.left * nowSpweed * Time.deltaTime);

        if (transform.position.x <= Chunks.Instance.camera.position.x - GetDestroyOffset())
        {
            Dispose();
        }
    }

    void Dispose()
    {
		this.gameObject.PutBack();
    }

	float GetDestroyOffset()
	{
		return SingletonBehaviour<TVDetect>.Instance.isTV ? destroyOffset * 1.65f : destroyOffset;
	}
}
