// Stand-in for the first-person player store asset: the input flags the on-screen controls set,
// the player's fire state and hit points, its health display, and the damage component.
using System;
using UnityEngine;

public class InputControl : MonoBehaviour
{
    public bool fireHold, zoomHold, sprintHold, selectNextPress, selectGrenPress, grenadeHold, reloadPress, crouchHold;
}

public class FPSPlayer : MonoBehaviour
{
    public bool isFire;
    public float hitPoints = 100;

    /// <summary>Holds the weapon's trigger; GamePlayUi.FireReleased lets it go.</summary>
    public void FireTheEnemy()
    {
        GetComponent<InputControl>().fireHold = true;
        Console.WriteLine("player: trigger held");
    }
}

public class HealthText : MonoBehaviour
{
    public float healthGui = 100;
}

public class CharacterDamage : MonoBehaviour
{
}
