/*
 * Chains two logos and then loads the play scene: Logo1 finishing starts Logo2, and Logo2
 * finishing loads "scene". A left or right mouse press, or the UI hook INPUT_OpenPlayScene, skips
 * straight to loading.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SplashController : MonoBehaviour
{
    [Header("Scene References")]
    public Logo Logo1;
    public Logo Logo2;

    private void Start()
    {
        // Callbacks are wired before Logo1.Play so each logo can hand off when it finishes.
        Logo1.SetUp(() => {
            Logo2.Play();
        });
        Logo2.SetUp(() => {
            //wrap up
            OpenPlayScene();
        });
        Logo1.Play();
    }
    private void Update()
    {
        if (Input.GetButtonDown(ButtonCodes.MOUSE_RIGHT) || Input.GetButtonDown(ButtonCodes.MOUSE_LEFT))
        {
            OpenPlayScene();
        }
    }
    public void OpenPlayScene()
    {
        SceneManager.LoadScene("scene");
    }
    public void INPUT_OpenPlayScene()
    {
        OpenPlayScene();
    }
}
