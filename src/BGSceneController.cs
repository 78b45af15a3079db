/*
 * Animates the background: Start creates one BGEye per prefab under parentSPrite, and Update
 * scrolls bg diagonally with wraparound and, after each random wait, makes one of the first two
 * eyes blink at a random grid cell.
 */
using UnityEngine;

public class BGSceneController : MonoBehaviour
{
    public GameObject bg;
    public Transform[] eye_prefab;
    public Transform parentSPrite;

    private BGEye[] eyes;
    private float interval = 3f;

    void Start()
    {
        this.eyes = new BGEye[this.eye_prefab.Length];
        for (int ii = 0; ii < this.eye_prefab.Length; ii++)
        {
            Transform t = Instantiate(this.eye_prefab[ii], Vector3.zero, new Quaternion()) as Transform;
            t.parent = parentSPrite;
            t.localScale = Vector3.one;
            this.eyes[ii] = t.gameObject.GetComponent<BGEye>();
        }

    }

    void Update()
    {
        var delta = Time.deltaTime;
        var pos = bg.transform.localPosition;
        pos.x -= 20.0f * delta;
        // Wraps by 236 so x stays above -118; e.g. -118.4 becomes 117.6.
        if (pos.x <= -118.0f)
        {
            pos.x += 236.0f;
        }

        pos.y += 10.0f * delta;
        if (pos.y >= 118.0f)
        {
            pos.y -= 236.0f;
        }
        bg.transform.localPosition = pos;

        interval -= Time.deltaTime;
        if (interval <= 0)
        {
            // Column is lucky % 13 from x = -592 and row is lucky / 13 from y = 356, in 118-unit
            // steps; e.g. 27 gives (-474, 120) and, being odd, eye 1.
            int lucky = Mathf.FloorToInt(Random.value * 104);

            var eyeNum = lucky % 2;
            var eye = eyes[eyeNum];
            eye.transform.localPosition = new Vector3(-592f + lucky % 13 * 118f, 356f - Mathf.Floor(lucky / 13) * 118f, 0);

            float e = Random.value;
            // About 5% get four flashes over 1.5 s, 45% one flash over 1 s, the rest two flashes
            // over 1 s.
            if (e < 0.05f)
            {
                eye.Blink(1.5f, 4);
            }
            else if (e < 0.5f)
            {
                eye.Blink(1.0f, 1);
            }
            else
            {
                eye.Blink(1.0f, 2);
            }
            // The next wait is 2 or 3 seconds, and 1 only when Random.value returns exactly 0.
            interval = Mathf.CeilToInt(Random.value * 2) + 1;
        }
    }
}
