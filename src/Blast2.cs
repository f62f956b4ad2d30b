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
        // A blasted gangster stays until Wait ends: later hits must not blast or count it again.
        if (health <= 0) return;

        health -= damageAmt;

        if (health <= 0)
        {
            blast(hit);
            GameManager.instance.killingGangstarCount();
        }
    }

    /// <summary>
    /// Unlike Blast, only the hit object itself is destroyed, projectileLifeSpan seconds later,
    /// not its root, and every kill is counted.
    /// </summary>
    public void blast(GameObject vehicleDestory)
    {
        StartCoroutine(Wait(projectileLifeSpan, vehicleDestory));
        Instantiate(explosion, gameObject.transform.position, gameObject.transform.rotation);

    }

    IEnumerator Wait(float Delay, GameObject vehicleDestory)
    {

        yield return new WaitForSeconds(Delay);

        Destroy(gameObject);
        Destroy(vehicleDestory);
    }
}
