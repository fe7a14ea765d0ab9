using UnityEngine;

public class Squash : MonoBehaviour
{
    public float stretchFactor = 1.5f; // Fator de estiramento
    public float returnSpeed = 2f; // Velocidade de retorno ao tamanho original

    private Vector3 originalScale;
    private Vector3 previousPosition;

    void Start()
    {
        originalScale = transform.localScale;
        previousPosition = transform.position;
    }

    void Update()
    {
        // Calcula a velocidade
        Vector3 velocity = (transform.position - previousPosition);

        // Valores absolutos para detectar direção
        float absVelocityX = Mathf.Abs(velocity.x);
        float absVelocityY = Mathf.Abs(velocity.y);

        // Define a nova escala
        Vector3 targetScale = originalScale;

        // Aplica o efeito de alongamento
        if (absVelocityX > absVelocityY)
        {
            // Movimento na direção X
            targetScale.x = originalScale.x * (1 + stretchFactor * absVelocityX);
            // Dividing one axis while multiplying the other roughly keeps the area: 0.2 movement
            // with factor 1.5 gives x*1.3 and y/1.3.
            targetScale.y = originalScale.y / (1 + stretchFactor * absVelocityX);
        }
        else
        {
            // Movimento na direção Y
            targetScale.y = originalScale.y * (1 + stretchFactor * absVelocityY);
            targetScale.x = originalScale.x / (1 + stretchFactor * absVelocityY);
        }

        // Suavemente interpola a escala
        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * returnSpeed);

        // Atualiza a posição anterior
        previousPosition = transform.position;
    }
}
