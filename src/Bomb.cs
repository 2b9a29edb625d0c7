/*
 * Keeps a lit flag that activate sets; collisions are examined only once it is lit, and then only
 * for objects tagged brick.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
    bool lit;

    public void activate()
    {
        lit = true;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (lit)
        {
            if (other.gameObject.CompareTag("brick"))
            {
                
            }
        }
       
    }

    void explode()
    {
    }

}
