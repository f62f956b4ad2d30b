using UnityEngine;

public class Blast : MonoBehaviour {

    public static Blast instance;

    public GameObject explosion;
    public float health = 100f;

    // Use this for initialization
    void Awake () {
        instance = this;
    }

    void Start()
    {

        
    }

    public void GetDamage(float damageAmt, GameObject hit)
    {
        // Destroy takes effect at the end of the frame: a later hit in that frame must not blast
        // or count again.
        if (health <= 0) return;

        health -= damageAmt;
        
        if (health <= 0)
        {
            
            // Vehicle control, AI, physics and DestroyGameObject are stripped from the hit
            // hierarchy, then blast removes its whole root object.
            Destroy(hit.GetComponentInParent<VehicleControl>());
            Destroy(hit.GetComponentInParent<AIVehicle>());
            Destroy(hit.GetComponentInParent<Rigidbody>());
            Destroy(hit.GetComponentInParent<DestroyGameObject>());
            blast(hit);

            // Only a hit object carrying BikeComponents counts toward the kill total.
            if (hit.GetComponent<BikeComponents>() != null)
            {
                GameManager.instance.killingGangstarCount();
            }
        }
    }

    public void blast(GameObject vehicleDestory)
    {
        Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
        Destroy(vehicleDestory.transform.root.gameObject);
    }
}
