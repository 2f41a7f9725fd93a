/*
 * Keeps this object on the Enemy's position by copying it every frame.
 */
using UnityEngine;

public class EnemyTail : MonoBehaviour
{
    public GameObject Enemy;
    void Update()
    {
       gameObject.transform.position = Enemy.transform.position;
    }
}
