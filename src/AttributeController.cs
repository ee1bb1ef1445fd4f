using UnityEngine;

/// <summary>
/// Holds the label and sprite for one attribute entry.
/// </summary>
public class AttributeController : MonoBehaviour
{
    public UILabel label; 
    public UISprite sprite;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }
}
