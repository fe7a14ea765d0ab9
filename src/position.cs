/*
 * Depending on the X and Y flags, registers "posição X" and/or "posição Y" on editableObj. It then
 * moves the gravity-free Rigidbody2D toward its starting position plus those whole-unit offsets,
 * at lerp units per second.
 */
using UnityEngine;

public class position : MonoBehaviour
{
    public bool X;
    public bool Y;
    
    [Space]
    public float lerp ;

    // Reference
    private editableObj obj;
    private Rigidbody2D rig;

    // variaveis 
    private int nX;
    private int valorX;
    private int nY;
    private int valorY;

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

        rig.gravityScale = 0;

        // The anchor is the body's exact starting position, with no half-unit drop.
        initPosi = rig.position;


        valorX = 0;
        valorY = 0;
        if (Y)
            nY = obj.addVar("posição Y", valorY) - 1;
        if (X)
            nX = obj.addVar("posição X", valorX) - 1;

        created = true;
    }
    void Update()
    {
        if (obj.getValor(nX) != valorX || obj.getValor(nY) != valorY)
        {

            // An axis whose flag is off stays at its starting coordinate. With only X set, a value
            // of -2 targets the starting x minus 2 and the starting y.
            Vector2 pos = new Vector2(X ? obj.getValor(nX) + initPosi.x : initPosi.x, Y ? obj.getValor(nY) + initPosi.y : initPosi.y);

            Vector2 lerpedPos = Vector2.MoveTowards(this.transform.position, pos, lerp * Time.deltaTime);

            rig.MovePosition(lerpedPos);

            // The offsets count as applied once the body reaches their target.
            if (lerpedPos == pos)
            {
                // Both stored values update together, and only once the body reaches the combined
                // target.
                valorX = obj.getValor(nX);
                valorY = obj.getValor(nY);
            }
        }
    }
    void OnDisable()
    {
        if (X)
            obj.deleteVar(nX);
        if (Y)
            obj.deleteVar(nY);
    }
    void OnEnable()
    {
        if (created)
        {
            if (X)
                obj.activeVar(nX);
            if (Y)
                obj.activeVar(nY);
        }
    }
}
