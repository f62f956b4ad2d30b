/*
 * Runs a swing move on the Player object. Pressing P or the UI button calls SwingFunction, which
 * plays the "Swinging" animator state and takes the player off physics. While that state is
 * current, Update moves the player and adds up swingTime; once swingTime passes defaultSwingTime,
 * noSwing restores physics and fires "swingLand". A LineRenderer on the player starts hidden and
 * can draw a rope between two transforms.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AbilitiesHandler : MonoBehaviour {

    public GameObject Player;

    private Animator anim;
    private Rigidbody rigidbody;

    public float defaultSwingTime;
    float swingTime;

    public Transform point1;
    public Transform point2;

    //Hook Lines
    private LineRenderer lineOne;

    bool isSwingFalse ;
    // Use this for initialization
    void Start () {
		anim = Player.GetComponent <Animator>();
		rigidbody = Player.GetComponent<Rigidbody>();

        lineOne = Player.GetComponent<LineRenderer>();
        lineOne.enabled = false;    
        // Two vertices, one per rope end, filled by indices 0 and 1 in ShowRope.
        lineOne.SetVertexCount(2);
        lineOne.SetWidth(.1f, .25f);
    }
	
	// Update is called once per frame
	void Update () {
        
        if (Input.GetKeyDown(KeyCode.P))
        {
            SwingFunction();
        }
        
        if(anim.GetCurrentAnimatorStateInfo(0).IsName("Swinging")) //Forward Movement
        {
            // Translate is in local space and scaled by Time.deltaTime, so at 60 fps each frame
            // moves about 0.13 up and 0.27 along the player's own forward axis.
            Player.transform.Translate(new Vector3(0f, 8f, 16f) * Time.deltaTime);

            swingTime += Time.deltaTime;
            // With defaultSwingTime 1, the swing ends on the first frame whose total passes 1
            // second; the reset lets the next swing start from zero.
            if (swingTime > defaultSwingTime)
            {
                noSwing();
                swingTime = 0f;
            }
        }

        

    }

    //This function is called when swing button is pressed on UI
    public void playerSwingFunction()
    {
        SwingFunction();
    }
    //Rope Line,
    //Delay 
    IEnumerator showRopeDelay(Transform pos, Transform pos1)
    {
        yield return new WaitForSeconds(0.2f);
        ShowRope(pos, pos1);
    }

    void ShowRope(Transform obj, Transform obj1)
    {
        lineOne.enabled = true;
        // Positions are read once, so the rope does not follow the transforms if they move later.
        lineOne.SetPosition(0, obj.position);
        lineOne.SetPosition(1, obj1.position);
    }

    void hideLine()
    {
        lineOne.enabled = false;
    }


    public void SwingFunction()
    {
        anim.Play("Swinging");
        // A kinematic body and disabled collider let Update's Translate move the player without
        // gravity or collisions until noSwing turns both back on.
        rigidbody.isKinematic = true;
        Player.GetComponent<Collider>().enabled = false;
    }

    public void noSwing(){
        if (isSwingFalse == false) { 
            Player.GetComponent<Collider>().enabled = true;
            anim.SetTrigger("swingLand");
            rigidbody.isKinematic = false;
        }
    }
}
