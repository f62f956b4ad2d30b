/*
 * Each frame, checks this object's CoverShooter.CharacterHealth. For a non-player character whose
 * Health is zero or below, it schedules DestoryEnemy, which destroys the whole GameObject five
 * seconds later.
 */
using UnityEngine;

public class EnemyWrapper : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GetComponent<CoverShooter.CharacterHealth>() != null)
        {
            if (!GetComponent<CoverShooter.CharacterHealth>().isPlayer)
            {
                if (GetComponent<CoverShooter.CharacterHealth>().Health <= 0)
                {
                    Invoke("DestoryEnemy", 5);
                }
            }
        }
    }

    void DestoryEnemy()
    {
        Destroy(gameObject);
    }
}
