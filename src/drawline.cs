using UnityEngine;
using UnityEngine.EventSystems;

public class drawline : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    private LineRenderer lineRenderer;
    private bool isDrawing = false;
    private Canvas canvas;
    private RectTransform canvasRectTransform;  // Referência ao RectTransform do Canvas

    public GameObject card;

    public float width = 0.1f;
    public Gradient cor;

    void Start()
    {
        createLine();
    }

    void createLine()
    {
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        canvasRectTransform = canvas.GetComponent<RectTransform>();  // Obtém o RectTransform do Canvas

        // Reuses an existing LineRenderer so a second one is never added.
        lineRenderer = gameObject.GetComponent<LineRenderer>() == null ? gameObject.AddComponent<LineRenderer>() : gameObject.GetComponent<LineRenderer>();
        lineRenderer.startWidth = width;
        lineRenderer.endWidth = width;
        lineRenderer.colorGradient = cor;
        lineRenderer.positionCount = 2;
        lineRenderer.useWorldSpace = true;
        lineRenderer.material = new Material(Shader.Find("Sprites/Default"));  // Exemplo de material para renderizar a linha

        // Configura a ordem de renderização para garantir que a linha seja desenhada sobre o Canvas
        lineRenderer.sortingLayerName = "canva";
        lineRenderer.sortingOrder = 1;

        lineRenderer.positionCount = 2;
        lineRenderer.useWorldSpace = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isDrawing = true;

        Vector3 startPoint;
        startPoint = ScreenPointToWorldPointInCanvas(eventData.position);
        // Both points are converted onto the canvas plane through canvas.worldCamera so the line
        // lines up with the UI.
        lineRenderer.SetPosition(0, startPoint);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (isDrawing)
        {
            Vector3 endPoint;
            endPoint = ScreenPointToWorldPointInCanvas(eventData.position);
            lineRenderer.SetPosition(1, endPoint);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDrawing = false;

        Vector3 point;
        point = ScreenPointToWorldPointInCanvas(eventData.position);

        // The final end point is set again in case no drag event came after the last move.
        lineRenderer.SetPosition(1, point);

        GameObject newCard = Instantiate(card);
        newCard.transform.parent = this.transform;
        newCard.transform.eulerAngles = Vector3.zero;
        newCard.transform.localScale = Vector3.one;
        // At the line's end, on the canvas plane.
        newCard.transform.position = point;

        // Removes only this component; the line and the GameObject stay, so one line is drawn per
        // object.
        Destroy(this);
    }

    // Função para converter do Screen Point para World Point dentro do Canvas
    private Vector3 ScreenPointToWorldPointInCanvas(Vector3 screenPosition)
    {
        Vector3 worldPoint;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(canvasRectTransform, screenPosition, canvas.worldCamera, out worldPoint);
        return worldPoint;
    }
}
