/*
 * Each frame moves the hazard toward the camera along negative z; once behind the camera, it
 * destroys itself, or its Hazard-tagged parent group instead.
 */
using UnityEngine;

public class Hazard : MonoBehaviour
{
    public float velocity = 2f;

    void Update()
    {
        if(transform.position.z < Camera.main.transform.position.z)
        {
            if(transform.parent && transform.parent.CompareTag("Hazard"))
            {
                Destroy(transform.parent.gameObject);
            }
            else
            {
                Destroy(gameObject);    
            }
        }
        transform.position += Vector3.back * Time.deltaTime * velocity;
    }
}
