/*
 * Tracks an attack cooldown: updateTimer counts attackTimer down each frame, clamped at zero, and
 * getRatio reports progress, e.g. coolDown 2 and timer 0.5 give 0.75.
 */
using UnityEngine;

public class UnitController : MonoBehaviour
{
    public float attackTimer;
    public float coolDown = 2.0f;

    public void updateTimer()
    {
        if (attackTimer > 0)
            attackTimer -= Time.deltaTime;

        if (attackTimer < 0)
        {
            attackTimer = 0;
        }

    }

    public float getRatio()
    {
        float ratio = (coolDown - attackTimer) / coolDown;
        return ratio;
    }

    

    
}
