/*
 * Exposes a horizontal offset as "posição X" on editableObj and moves the Rigidbody2D toward the
 * starting x plus that offset at lerp units per second. While a Player-tagged collider is inside
 * the trigger, that collider's parent is re-parented to this object so it moves along with it.
 */
using UnityEngine;

public class posX : MonoBehaviour
{
    public float lerp ;

    private editableObj obj;
    private Rigidbody2D rig;

    private int n;
    private int valor;
    private bool created;

    private GameObject player;

    private Vector2 initPosi;
    void Start()
    {
        rig = GetComponent<Rigidbody2D>();
        if (rig == null)
        {
            rig = this.gameObject.AddComponent<Rigidbody2D>();
        }
        

        obj = GetComponent<editableObj>();
        if (obj == null)
        {
            obj = this.gameObject.AddComponent<editableObj>();
        }

        valor = 0;
        n = obj.addVar("posição X", valor) - 1;

        // Update reads only the x of initPosi, so the half-unit drop does not affect movement.
        initPosi = this.transform.position + new Vector3(0, -0.5f);

        created = true;
    }


    void Update()
    {
            if (obj.getValor(n) != valor)
                {

                    // Offsets are whole units: a value of 3 targets the starting x plus 3 and
                    // keeps the current y.
                    Vector2 pos = new Vector2(initPosi.x + obj.getValor(n), rig.position.y);

                    Vector2 lerpedPos = Vector2.MoveTowards(this.transform.position, pos, lerp * Time.deltaTime);

                    rig.MovePosition(lerpedPos);

                    // The offset counts as applied once the platform reaches its target.
                    if (lerpedPos == pos)
                        valor = obj.getValor(n);
                }
        
        
        
    }


    private void FixedUpdate()
    {
    }
    void OnDisable()
    {
        obj.deleteVar(n);
    }
    void OnEnable()
    {
        if (created)
        {
            obj.activeVar(n);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player = collision.gameObject;

            // Re-parents the tagged collider's parent rather than the collider itself, so that
            // object and its children move with this body.
            player = player.transform.parent.gameObject;

            player.transform.SetParent(transform);
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (player != null && collision.tag == "Player")
        {
            // Passing null puts the detached object back at the scene root.
            player.transform.SetParent(null);
            player = null;
        }
    }
}
