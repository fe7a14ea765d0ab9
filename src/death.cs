/*
 * Reloads the scene at build index 0 when a collider tagged Player enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class death : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
            SceneManager.LoadScene(0);
    }
}
