/*
 * A trigger projectile: when it touches an Enemy or FlyEnemySc that still has hp above 0, it deals
 * the atk given by setAttack and destroys itself.
 */
using UnityEngine;
 
public class Fire : MonoBehaviour
{
    private int atk;
    void OnTriggerEnter2D(Collider2D other)
    {
        Enemy enemy = other.GetComponent<Enemy>();
        if (enemy && enemy.hp > 0)
        {
            enemy.damage(atk);
 
            Destroy(gameObject);
        }
 
        FlyEnemySc flyEnemy = other.GetComponent<FlyEnemySc>();
        if (flyEnemy && flyEnemy.hp > 0)
        {
            flyEnemy.damage(atk);
 
            Destroy(gameObject);
        }
    }
 
    public void setAttack(int value)
    {
        atk = value;
    }
}
