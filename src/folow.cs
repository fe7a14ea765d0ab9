/*
 * Each frame places this object at the target's position, offset by biasX horizontally and by
 * biasY plus one vertically.
 */
using UnityEngine;

public class folow : MonoBehaviour
{
    public Transform target;

    public float biasY = 5f;
    [Space] public float biasX;

    [Space] public float size;

    void Start()
    {
        
    }

    void Update()
    {
        Vector3 posi = target.position + new Vector3(this.biasX, 1+this.biasY);

        this.transform.position = posi;

    }
}
