/*
 * Spawns the add4Lives prefab at the origin on Awake, but only when no object tagged Ad4Lives
 * exists.
 */
using UnityEngine;

public class InstantiateControl : MonoBehaviour {

    [SerializeField]
    public GameObject add4Lives;
   
	void Awake () {
        
        if(GameObject.FindGameObjectWithTag("Ad4Lives") == null)
        {
            Instantiate(add4Lives, Vector2.zero, Quaternion.identity);
        }
	}

	void Update ()
	{
	
	}
}
