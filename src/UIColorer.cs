/*
 * On start, recolours the Graphic on its object with the colour GameController returns for
 * Category, keeping the graphic's existing alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIColorer : MonoBehaviour
{
    public ColorCategory Category;
    void Start()
    {
        Graphic graphic = GetComponent<Graphic>();
        // Logs the object's name and leaves it unchanged when no Graphic is present.
        if (graphic == null)
        {
            Debug.LogError("Element " + name + " has UIColorer but no Graphic to colour.");
            return;
        }
        // Preserves transparency; for example, a panel at alpha 0.5 keeps 0.5 after taking the
        // category colour.
        float alpha = graphic.color.a;
        Color color = GameController.obj.GetCategoryColor(Category);
        color.a = alpha;
        graphic.color = color;
    }
    void Update()
    {

    }
}
