using UnityEngine;

/// <summary>
/// Scrolls two background strips left and wraps each back to the right edge, giving an endless
/// background.
/// </summary>
public class HomeSceneControl : MonoBehaviour
{
    public Transform bak_front1;
    public Transform bak_front2;
    private Vector3 Vct = Vector3.zero;

    void Update()
    {
        // Scaled by deltaTime times 60, so the speed is 0.0065 units per frame at 60 fps on any
        // frame rate.
        Vct.x = 0.0065f * Time.deltaTime * 60f;
        bak_front1.localPosition -= Vct;
        // Wraps past -1.9 by a loop length of 3.8 units, keeping the overshoot so the strips
        // stay evenly spaced.
        if (bak_front1.localPosition.x < -1.9f)
        {
            bak_front1.localPosition = new Vector3(bak_front1.localPosition.x + 3.8f, 0, 0);
        }
        bak_front2.localPosition -= Vct;
        if (bak_front2.localPosition.x < -1.9f)
        {
            bak_front2.localPosition = new Vector3(bak_front2.localPosition.x + 3.8f, 0, 0);
        }
    }
}
