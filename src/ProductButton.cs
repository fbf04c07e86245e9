/*
 * Lets the player pick a product, either by clicking this button or by pressing its key. Selecting
 * stores the product on GameController and tints this button yellow.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class ProductButton : MonoBehaviour
{
    public GameController.Product Product;
    public Image Img;

    public KeyCode keyCode;
    public string Keycode;

    void Start()
    {
        // Maps the strings "1" to "5" to number-row KeyCodes; any other string leaves keyCode
        // unchanged.
        switch (Keycode)
        {
            case "1":
                keyCode = KeyCode.Alpha1;
                break;

            case "2":
                keyCode = KeyCode.Alpha2;

                break;

            case "3":
                keyCode = KeyCode.Alpha3;

                break;

            case "4":
                keyCode = KeyCode.Alpha4;

                break;

            case "5":
                keyCode = KeyCode.Alpha5;

                break;
        }
    }
    void Update()
    {
        // The key is checked by its name string through the string overload of GetKeyDown.
        if(Input.GetKeyDown(Keycode))
        {
            GameController.obj.INPUT_SelectImage();
            INPUT_SelectImage();
        }
    }
    public void INPUT_SelectImage()
    {
        GameController.obj.SelectedProduct = Product;
        // Yellow marks this button as the one holding the current selection.
        Img.color = Color.yellow;
    }
}
