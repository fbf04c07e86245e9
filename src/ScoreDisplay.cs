/*
 * Each frame, shows GameController's score formatted with ScoreFormat between a configured prefix
 * and suffix. If the game does not use score, it deactivates its parent object instead.
 */
using UnityEngine;
using TMPro;

public class ScoreDisplay : MonoBehaviour
{
    TextMeshProUGUI t;
    public string TextBecoreScore = string.Empty;
    public string TextAfterScore = string.Empty;
    void Start()
    {
        t = GetComponent<TextMeshProUGUI>();
    }
    void Update()
    {
        if (GameController.obj.UsesScore)
        {
            t.text = TextBecoreScore + GameController.obj.Score.ToString(GameController.obj.ScoreFormat) + TextAfterScore;
        }
        else
        {
            // Deactivating the parent also deactivates this object, so Update stops running after
            // the first frame.
            transform.parent.gameObject.SetActive(false);
        }
    }
}
