using UnityEngine;

public class power : MonoBehaviour
{
    public Animator anim;
    
    [Space] 
    public float detectionRadius = 5f;
    public string detectionTag = "magicObj";
    void Update()
    {
        
        // Computed every frame because both branches probe around the cursor.
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        if (Input.GetMouseButtonDown(0) && gameController.controller.playerCanInteract)
        {

            Collider2D[] detectedObjects = Physics2D.OverlapCircleAll(mousePosition, detectionRadius);    

            // Processa os objetos detectados
            foreach (Collider2D collider in detectedObjects)
            {
                if (collider.CompareTag(detectionTag))
                {
                    editableObj obj = collider.GetComponent<editableObj>();

                    // On the clicked object's Animator, where disableMagic clears it.
                    collider.GetComponent<Animator>().SetBool("magic",true);

                    // Only the first tagged object opens the editor, the one that hover highlights.
                    gameController.controller.showEditor(obj.vars,obj.valors,obj);
                    break;
                }
            }
        }
        else
        {
            Collider2D[] detectedObjects = Physics2D.OverlapCircleAll(mousePosition, detectionRadius);
            Animator last = anim;
            anim = null;

            // Processa os objetos detectados
            foreach (Collider2D collider in detectedObjects)
            {
                if (collider.CompareTag(detectionTag))
                {
                    // Only the first tagged object under the circle is highlighted.
                    anim = collider.GetComponent<Animator>();
                    anim.SetBool("selected",true);
                    break;
                }
            }

            // Clears the last frame's highlight once its object is no longer the one hovered.
            if(last != anim && last != null )
            {
                last.SetBool("selected",false);
            }
        }

    }
    void OnDrawGizmosSelected()
    {
        // Desenha a área de detecção no Editor
        Vector2 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(mousePosition, detectionRadius);
    }
}
