/*
 * Shows or hides the object this component sits on, and when ReachedMiddle runs, branches on the
 * object's name to start a child LevelListGenerator or StatsWheel.
 */
using UnityEngine;

public class AnimatedUI : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Activate()
    {
        transform.gameObject.SetActive(true);
    }

    public void DeActivate()
    {
        transform.gameObject.SetActive(false);
    }

    public void ReachedMiddle()
    {
        // Names must match exactly; any other name does nothing.
        if (transform.name == "Success")
        {
            transform.GetComponentInChildren<LevelListGenerator>().Active = true;
        }
        else if (transform.name == "Failed")
        {
            transform.GetComponentInChildren<StatsWheel>().Activate();
        }
    }
}
