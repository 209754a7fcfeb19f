using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    private float timeLeft;

    void OnEnable()
    {
        // The timer restarts on each enable, so pooled effects run for their full duration again.
        timeLeft = effectDuration;
    }

    void Update()
    {
        if (timeLeft > 0)
        {
            timeLeft -= Time.deltaTime;
            // Stops emission once when the timer crosses zero, along with any CFX_Demo_Translate
            // mover. Afterwards timeLeft stays at or below 0 and nothing else runs.
            if (timeLeft <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate tr = gameObject.GetComponent<CFX_Demo_Translate>();
                if (tr != null)
                    tr.enabled = false;
            }
        }
    }
}
