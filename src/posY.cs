/*
 * Exposes a vertical offset as "posição Y" on editableObj. Each frame it moves the Rigidbody2D
 * toward the starting y minus half a unit plus that offset, at lerp units per second.
 */
using UnityEngine;

public class posY : MonoBehaviour
{
    public float lerp ;

    private editableObj obj;
    private Rigidbody2D rig;

    private int n;
    private int valor;
    private bool created;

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

        // Gravity is turned off so the body stays at the height that was set.
        rig.gravityScale = 0;

        valor = 0;
        n = obj.addVar("posição Y", valor) - 1;

        initPosi = this.transform.position + new Vector3(0, -0.5f);

        created = true;
    }


    void Update()
    {
        
            // Moves every frame without checking for a change. For example, a value of 2 on a body
            // starting at y 4 targets 3.5 + 2 = 5.5.
            Vector2 pos = new Vector2(rig.position.x, obj.getValor(n) + initPosi.y);

            Vector2 lerpedPos = Vector2.MoveTowards(this.transform.position, pos, lerp * Time.deltaTime);

            rig.MovePosition(lerpedPos);

            valor = (int)rig.position.y;
              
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
}
