using UnityEngine;
 
public class GamerMove : MonoBehaviour
{
 
    // Use this for initialization
    void Start()
    {
        // Fixed launch velocity set once; physics then moves the body.
        rigidbody2D.velocity = new Vector2(30,37);
    }
 
    // Update is called once per frame
    void Update()
    {
    }
}
