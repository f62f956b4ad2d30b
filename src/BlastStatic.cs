/*
 * Spawns the explosion prefab at this object's position and rotation, then tells GameManager the
 * level is complete and hides its blast button.
 */
using UnityEngine;

public class BlastStatic : MonoBehaviour {

    public static BlastStatic instance;
    
    public GameObject explosion;

    void Start()
    {

        
    }

    public void blast()
    {
        Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation); 
        GameManager.instance.levelCompleted();
        GameManager.instance.uiManRef.blastbtn.SetActive(false); 
    }
}
