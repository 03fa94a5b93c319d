using UnityEngine;

/// <summary>
/// Copies only the rotation of the target every frame. The position is left alone.
/// </summary>
public class ParentTyre : MonoBehaviour
{
    public GameObject SetParentTyre;


    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.rotation = SetParentTyre.transform.rotation;
    }
}
