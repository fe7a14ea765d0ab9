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

            // Every tagged object in the circle opens the editor, so overlapping objects call
            // showEditor more than once in one click.
            Collider2D[] detectedObjects = Physics2D.OverlapCircleAll(mousePosition, detectionRadius);    

            // Processa os objetos detectados
            foreach (Collider2D collider in detectedObjects)
            {
                if (collider.CompareTag(detectionTag))
                {
                    editableObj obj = collider.GetComponent<editableObj>();

                    anim.SetBool("magic",true);

                    gameController.controller.showEditor(obj.vars,obj.valors,obj);
                }
            }
        }
        else
        {
            Collider2D[] detectedObjects = Physics2D.OverlapCircleAll(mousePosition, detectionRadius);

            // Processa os objetos detectados
            foreach (Collider2D collider in detectedObjects)
            {
                if (collider.CompareTag(detectionTag))
                {
                    // anim is replaced with the last hovered object's Animator, which the click
                    // branch later sets "magic" on.
                    anim = collider.GetComponent<Animator>();
                    anim.SetBool("selected",true);
                }
            }

            // Only clears the highlight when nothing at all is under the circle, tagged or not.
            if(detectedObjects.Length == 0 && anim != null )
            {
                anim.SetBool("selected",false);
                anim = null;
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
