using UnityEngine;

/// <summary>
/// Holds the label that shows loading progress.
/// </summary>
public class LoadingPanel : MonoBehaviour
{

    public UILabel lblProgress;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
