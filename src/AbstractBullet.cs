/*
 * Base for projectiles; Damage is the amount an EnemyBox subtracts from its health per hit.
 */
using UnityEngine;

public abstract class AbstractBullet : MonoBehaviour
{
    public int Damage;


}   
