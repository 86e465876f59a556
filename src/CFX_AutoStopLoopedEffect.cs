/*
 * Stops this particle system and its children effectDuration seconds after each enable, and
 * disables any CFX_Demo_Translate on the same object.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour 
{
    public float effectDuration = 2.5f;
    float d;
 
	void OnEnable()
    {
     	d = effectDuration;
    }
                
	void Update () 
    {
        // d ends at or below zero after firing, so the stop runs once per enable.
        if (d > 0)
        {
            d -= Time.deltaTime;
            if (d <= 0)
            {
                GetComponent<ParticleSystem>().Stop(true);
                CFX_Demo_Translate LinearMove = gameObject.GetComponent<CFX_Demo_Translate>();
				if (LinearMove != null)
                    LinearMove.enabled = false;
			}
        }
	}
}
