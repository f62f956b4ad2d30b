using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Blast2 : MonoBehaviour {

    public static Blast2 instance;
    
    public GameObject explosion;
    public float projectileLifeSpan =2;
    public float health = 100f;

    // Use this for initialization
    void Awake()
    {
        instance = this;
    }

    public void GetDamage(float damageAmt, GameObject hit)
    {

        health -= damageAmt;

        if (health <= 0)
        {
            blast(hit);
            GameManager.instance.killingGangstarCount();
        }
    }

    /// <summary>
    /// Unlike Blast, only the hit object itself is destroyed, not its root, and every kill is
    /// counted.
    /// </summary>
    public void blast(GameObject vehicleDestory)
    {
        StartCoroutine(Wait(projectileLifeSpan));
        Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation);

        Destroy(gameObject);
        Destroy(vehicleDestory.transform.gameObject);

    }

    IEnumerator Wait(float Delay)
    {

        yield return new WaitForSeconds(Delay);

    }
}
