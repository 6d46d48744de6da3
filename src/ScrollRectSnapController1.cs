using UnityEngine;

/// <summary>
/// Lays the chapter buttons out in a row and glides the holder so the current one is centred.
/// </summary>
public class ScrollRectSnapController1 : MonoBehaviour
{
    public float itemSpacing = 600f;
    public float lerpSpeed = 10f;
    // Closer than this the glide snaps to the target and stops.
    public float snapDistance = 1f;

    public int currentCharacter = 0;
    public float[] snapPositions = new float[0];

    private bool lerping = false;

    /// <summary>
    /// Places child i at x = i * itemSpacing, keeps the holder x that centres each child and
    /// starts gliding to currentCharacter.
    /// </summary>
    public void SetUp()
    {
        snapPositions = new float[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = new Vector3(i * itemSpacing, child.localPosition.y, child.localPosition.z);
            snapPositions[i] = -child.localPosition.x;
        }
        lerping = snapPositions.Length > 0;
    }

    void Update()
    {
        if (!lerping)
            return;
        if (currentCharacter < 0 || currentCharacter >= snapPositions.Length)
        {
            lerping = false;
            return;
        }

        Vector3 pos = transform.localPosition;
        float target = snapPositions[currentCharacter];
        float x = Mathf.Lerp(pos.x, target, lerpSpeed * Time.deltaTime);
        if (Mathf.Abs(target - x) < snapDistance)
        {
            x = target;
            lerping = false;
        }
        transform.localPosition = new Vector3(x, pos.y, pos.z);
    }

    public void StopLerping()
    {
        lerping = false;
    }
}
