/*
 * Flashes a pair of eye objects: Blink arms a timer, and each frame Update turns both eyes on or
 * off from a sine of the elapsed time until the span ends.
 */
using UnityEngine;

public class BGEye : MonoBehaviour {

    public GameObject eye_r;
    public GameObject eye_l;
    /// <summary>
    /// A negative value means idle; Blink sets it to 0 to start counting seconds.
    /// </summary>
    float ticks = -1;
    float span = 0.5f;
    int ntime = 1;
    
	void Start () {
        Off();	
	}

    void Update()
    {
        if (ticks >= 0)
        {
            if (ticks >= span)
            {
                ticks = -1;
                Off();
            }
            else
            {
                float rad = Mathf.PI * this.ntime;
                // |sin| has ntime humps over the span, and the eyes show while it exceeds 0.5;
                // e.g. span 1, ntime 1 gives one flash from about 0.17 s to 0.83 s.
                float e = Mathf.Abs(Mathf.Sin(ticks/span * rad));
                
                if (e > 0.5f)
                {
                    On();
                }
                else
                {
                    Off();
                }
                ticks += Time.deltaTime;
            }
        }
    }

    public void Blink(float span, int ntime)
    {
        ticks = 0;
        this.span = span;
        this.ntime = ntime;
    }

    void Off()
    {
        eye_l.SetActive(false);
        eye_r.SetActive(false);
    }

    void On()
    {
        eye_l.SetActive(true);
        eye_r.SetActive(true);
    }
}
