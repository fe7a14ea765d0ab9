/*
 * Exposes a uniform scale as "Tamanho" on editableObj, where each whole step is half a unit of
 * scale around 1. It eases the transform's x and y scale toward the value set in the editor.
 */
using UnityEngine;

public class size : MonoBehaviour
{
    
    private editableObj obj;

    public int max = 5;
    public int min = -1;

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


        // The inverse of Update's half a unit a step: scale 1 maps to 0; scale 2 maps to 2.
        valor =(int) ((this.transform.localScale.x - 1) * 2);
        // The index is the returned count minus one, and OnDisable and OnEnable use it to toggle
        // the variable.
        n = obj.addVar("Tamanho", valor) -1;

        created = true;

    }


    void Update()
    {

        if (obj.getValor(n) != valor)
        {

            // A value below min is clamped to min. A value above max resets to min and snaps the
            // scale back to 1.
            if (obj.getValor(n) < min)
            {
                obj.setValor(n, min);
            }
            else if (obj.getValor(n) > max)
            {
                obj.setValor(n, min);
                this.transform.localScale = new Vector2(1, 1);
            }
            else
            {
                // A value of 2 gives scale 2, and a value of -1 gives scale 0.5.
                float valorreal = obj.getValor(n) * 0.5f;
                valorreal += 1;

                Vector2 scale = new Vector2(valorreal, valorreal);

                this.transform.localScale = Vector2.Lerp(this.transform.localScale, scale, 10 * Time.deltaTime);

                // Lerping by 10 times the frame time closes the gap gradually, so valor updates
                // only once the scale exactly equals the target.
                if (this.transform.localScale == (Vector3)scale)
                {
                    valor = obj.getValor(n);
                    
                }
            }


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
            obj.activeVar(n) ;
        }
    }
}
