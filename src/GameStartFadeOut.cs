/*
 * Fades its CanvasGroup out over about one second, then deactivates the object.
 */
using UnityEngine;

public class GameStartFadeOut : MonoBehaviour
{
    CanvasGroup cg;
    float timer = 1.1f;
    void Start()
    {
        cg = this.GetComponent<CanvasGroup>();
    }
    void Update()
    {
        timer -= Time.deltaTime;
        cg.alpha = timer;
        // Checks the alpha instead of the timer, hiding the object once alpha drops to 0.01 or
        // below.
        if (cg.alpha <= 0.01f)
        {
            this.gameObject.SetActive(false);
        }
    }
}
