/*
 * Static helpers for the game scene: one forwards game over to the SinglePlayer on the UI root,
 * one does localized lookups that fall back to the key, and one toggles a joystick object.
 */
using UnityEngine;

public class GameUtil
{
    public static void doGameOver()
    {
        GameObject root = GameObject.Find("UI Root (2D)");
        if (root != null)
        {
            SinglePlayer sp = root.GetComponent<SinglePlayer>();
            sp.doGameOver();
        }
    }

    //Localizes the key and returns
    public static string localize(string key)
    {
        Localization lang = Localization.instance;
        // A null or empty key returns an empty string without a lookup, and a key with no
        // translation returns the key itself, e.g. "Mission Failed".
        string value = string.IsNullOrEmpty(key) ? string.Empty : lang.Get(key);
        return string.IsNullOrEmpty(value) ? key : value;
    }

    public static void activateJoystick(GameObject go, bool active)
    {
        if (go != null)
        {
            go.SetActive(active);
            EasyJoystick ej = go.GetComponent<EasyJoystick>();
            if (ej != null)
            {
                // Clears the stored touch vector so the joystick reads as centred after it is
                // toggled.
                ej.JoystickTouch = Vector2.zero;
            }
        }
    }
}
