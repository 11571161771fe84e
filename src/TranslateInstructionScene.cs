using UnityEngine;
using UnityEngine.UI;

public class TranslateInstructionScene : MonoBehaviour 
{
	#region Variables
	//Public Variables
	public Text instructionOne;
	public Text instructionTwo;
	#endregion
	
	#region Setup and Update
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	#endregion
}
