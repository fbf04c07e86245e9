/*
 * Spawns customer prefabs under and at this object at random intervals while the game is playing,
 * optionally waiting until the score reaches MinScore.
 */
using UnityEngine;

public class CustomerSpawner : MonoBehaviour
{
    public int MinScore = 0;
    public float Timer = 2;
    // Start is called before the first frame update
    void Start()
    {
        // A random first delay of 0 to 2 seconds staggers several spawners that start together.
        Timer = Random.Range(0f, 2f);
    }

    void Update()
    {
        if (GameController.obj.GameState != GameStates.PLAYING)
        {
            return;
        }
        // MinScore of 0 or below disables the score gate entirely.
        if(GameController.obj.Score < MinScore && MinScore > 0)
        {
            return;
        }

        Timer -= Time.deltaTime;
        if(Timer < 0)
        {
            // Adding to the timer instead of resetting it keeps any overshoot, so the next wait is
            // 1 to 3 seconds minus that overshoot.
            Timer += Random.Range(1f, 3f);
            GameObject go = Instantiate(GameController.obj.PF_Customer);
            go.transform.SetParent(this.transform);
            go.transform.position = this.transform.position;
            // Scale is reset after parenting so the spawned customer appears at unit size.
            go.transform.localScale = Vector3.one;
        }
    }
}
