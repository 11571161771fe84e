/*
 * Reports animation state to the parent StatsWheel. SetWaiting with any nonzero value marks the
 * wheel busy and shows this element unless it is being deactivated, while 0 clears the busy flag
 * and hides a deactivated element through its CanvasGroup.
 */
using UnityEngine;

public class StatsWheelElement : MonoBehaviour {

    private StatsWheel parent;
	private bool deActivate = false;

	public bool DeActivate
	{
		get { return deActivate; }
		set { deActivate = value; }
	}
    #region Functions
    void Start()
    {
        parent = GetComponentInParent<StatsWheel>();
    }

    void Update()
    {
    }

    public void SetWaiting(int value)
    {
        if (value == 0)
        {
            parent.IsAnimating = false;
			if(deActivate)
			{
				CanvasGroup me = transform.GetComponent<CanvasGroup>();
				me.alpha = 0;
				me.interactable = false;
				me.blocksRaycasts = false;
			}
        }
        else
        {
            parent.IsAnimating = true;
			if(!deActivate)
			{
				CanvasGroup me = transform.GetComponent<CanvasGroup>();
				me.alpha = 1;
				me.interactable = true;
				me.blocksRaycasts = true;
			}
        }
    }
    #endregion
}
