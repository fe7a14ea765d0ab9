/*
 * Reads A/D and W/S each frame to drive a Rigidbody2D horizontally and play run or idle
 * animations. A fresh press of A or D flips the body by rotating it around Y and restarts a short
 * delay before movement, so a quick tap turns without moving.
 */
using UnityEngine;

public class moviment : MonoBehaviour
{
    public float speed;
    private Rigidbody2D rig;
    public Animator anim;
    private float timeElapsed = 0f;
    private bool canMove = false;
    private float delayTime = 0.1f;
    int x,y;

    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
    }
    void Update()
    {
        movement();
    }

    void movement()
    {
        // Gira o player 
        if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.A))
        {
            // If both keys go down in the same frame, D wins and the body faces 0 degrees.
            SetRotation(Input.GetKeyDown(KeyCode.D) ? 0 : 180);
            canMove = false;
            timeElapsed = 0f;
        }

        // Movimenta o player
        if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.A))
        {
            
            if (!canMove)
            {
                timeElapsed += Time.deltaTime;
                // With delayTime 0.1, movement starts once the held key has gathered 0.1 seconds
                // of frame time. Releasing the key resets this count.
                if (timeElapsed >= delayTime)
                    canMove = true;
            }

            
            if (canMove) 
                Move(Input.GetKey(KeyCode.D) ? 1 : -1);
            
           
        }
        else
        { 
            x = 0;
            anim.Play("idle");
            canMove = false;
            timeElapsed = 0f;
        }

        y = Input.GetKey(KeyCode.W) ? 1 : (Input.GetKey(KeyCode.S) ? -1 : 0);
    }

    void Move(float direction)
    {
        // Keeps the current vertical velocity, so only the horizontal speed is replaced.
        Vector2 velocity = new Vector2(direction * speed, rig.velocity.y);
        rig.velocity = velocity;
        x =(int)direction;

        anim.Play("run");
    }
    
    void SetRotation(float angle)
    {
        // Define a rotação do objeto no eixo Y para espelhar o eixo X
        transform.localEulerAngles = new Vector3(0, angle, 0);
    }

}
