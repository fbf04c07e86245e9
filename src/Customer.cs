/*
 * Moves a customer down the screen while the game is playing and ends the game once it falls below
 * the counter. A click is scored against the product the player currently has selected. Start
 * picks one of five products at random and tints the image with that product's colour from
 * GameController.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Customer : MonoBehaviour
{
    public GameController.Product DesiredProduct;

    public Image Img;

    public const float SPEED = 40f;
    void Start()
    {
        // The int overload of Random.Range excludes its upper bound, so this yields 0 to 4 and
        // each value has a case.
        switch(Random.Range(0, 5))
        {
            case 0:
                DesiredProduct = GameController.Product.BLUE;
                break;

            case 1:
                DesiredProduct = GameController.Product.GREEN;

                break;

            case 2:
                DesiredProduct = GameController.Product.PINK;

                break;

            case 3:
                DesiredProduct = GameController.Product.RED;

                break;

            case 4:
                DesiredProduct = GameController.Product.YELLOW;

                break;
        }


        Img.color = GameController.obj.ProductColors[DesiredProduct];
    }
    void Update()
    {
        if(GameController.obj.GameState != GameStates.PLAYING)
        {
            return;
        }

        // Moves 40 units per second downward, independent of frame rate; at 60 fps that is about
        // 0.67 units per frame.
        transform.Translate(0, -Time.deltaTime * SPEED, 0);

        Vector3 pos = transform.position;
        if(pos.y < GameController.obj.Counter.transform.position.y)
        {
            GameController.obj.GameOver();
        }
    }
    public void INPUT_OnClick()
    {
        if(GameController.obj.SelectedProduct == DesiredProduct)
        {
            GameController.obj.Score++;
        }
        else
        {
            // A wrong product costs 10 points while a right one earns only 1.
            GameController.obj.Score -= 10;
        }
        // The customer is removed whether or not the product matched.
        Destroy(this.gameObject);
    }
}
