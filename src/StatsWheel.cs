/*
 * Shows one of the elements at a time and steps through them in a loop by playing In and Out
 * animator states. Each element needs Animator and StatsWheelElement components, and the
 * IsAnimating flag they set blocks moves until SetWaiting(0) clears it.
 */
using UnityEngine;

public class StatsWheel : MonoBehaviour 
{
    #region Variables
    /* Public Variables */
    public GameObject[] elements;

    /* Private Variables */
	private int currentIndex = 0;
	private bool isAnimating = false;

	public bool IsAnimating
	{
		get { return isAnimating; }
		set { isAnimating = value; }
	}
    #endregion

    #region Functions
    void Start () 
    {
    }
    void Update() 
    {
    }

	// function to send the scoreboard to the 0'th index
	public void Activate()
	{
		// Needs a non-empty elements array; this shows element 0 without hiding the current one.
		currentIndex = 0;
		elements[currentIndex].GetComponent<StatsWheelElement>().DeActivate = false;
		elements[currentIndex].GetComponent<Animator>().Play("InLeft");
	}
    #endregion

    #region Wheel Moves
    public void MoveRight()
	{
		if(isAnimating == false)
		{
			elements[currentIndex].GetComponent<StatsWheelElement>().DeActivate = true;
			elements[currentIndex].GetComponent<Animator>().Play("OutRight");
			currentIndex +=1;
			// Wraps forward: with three elements, index 2 moves to 0.
			if(currentIndex >= elements.Length)
				currentIndex = 0;
			
			elements[currentIndex].GetComponent<StatsWheelElement>().DeActivate = false;
			elements[currentIndex].GetComponent<Animator>().Play("InLeft");
		}
	}

	public void MoveLeft()
	{
		if(isAnimating == false)
		{
			elements[currentIndex].GetComponent<StatsWheelElement>().DeActivate = true;
			elements[currentIndex].GetComponent<Animator>().Play("OutLeft");
			currentIndex -=1;
			// Wraps back: with three elements, index 0 moves to 2.
			if(currentIndex < 0)
				currentIndex = elements.Length - 1;
			
			elements[currentIndex].GetComponent<StatsWheelElement>().DeActivate = false;
			elements[currentIndex].GetComponent<Animator>().Play("InRight");
		}
	}
    #endregion

}
