/*
 * Exposes the Rigidbody2D mass as an editable "peso" variable on editableObj, adding either
 * component if it is missing. Each frame it applies a changed value to the mass, and OnDisable and
 * OnEnable toggle the variable's active flag.
 */
using UnityEngine;

public class peso : MonoBehaviour
{
    
    private editableObj obj;
    private Rigidbody2D rig;
    public int max = 100;
    public int min;

    private int n;
    private int valor;
    private bool created;
    void Start()
    {
        obj = GetComponent<editableObj>();
        if (obj == null)
        {
            obj = this.gameObject.AddComponent<editableObj>();
        }

        rig = GetComponent<Rigidbody2D>();
        if (rig == null)
        {
            rig = this.gameObject.AddComponent<Rigidbody2D>();
        }

        valor =(int) rig.mass;
        // The mass is truncated to an int, so a mass of 2.7 is stored as 2.
        n = obj.addVar("peso",valor )-1;
        created = true;
    }
    void Update()
    {
        if (obj.getValor(n) != valor)
        {

            // Out-of-range values wrap instead of being applied: below zero becomes max and above
            // max becomes min. The mass then updates on a later frame.
            if (obj.getValor(n) < 0)
            {
                obj.setValor(n,max); 
                return;
            }
            if (obj.getValor(n) > max)
            {
                obj.setValor(n, min); return;
            }

            rig.mass = obj.getValor(n);
            valor = obj.getValor(n);
        }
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
