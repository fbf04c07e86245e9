/*
 * Plays one splash logo. After Play, progress advances by frame time and the CanvasGroup alpha
 * moves through five timed stages: hidden, fading in, full, fading out, hidden. An audio clip
 * starts once progress passes AudioDelay. When every stage has elapsed, it calls the Callback
 * given to SetUp, hides the logo and stops. Start sizes the image to the sprite's pixel rect and
 * applies the scale, text and audio settings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Logo : MonoBehaviour
{
    [Header("Settings")]
    [Header("Image")]
    public Sprite LogoSprite;
    [Range(0f, 1f)]
    public float LogoScale = 1f;

    [Header("Text")]
    public string Text = "http://website.url";

    [Header("Audio")]
    public AudioClip Audio;
    [Range(0f, 1f)]
    public float Volume = 1f;
    public float AudioDelay = 0f;
    bool hasPlayedAudio = false;

    [Header("Animation")]
    public float TimeInitialDelay = 0.5f;
    public float TimeFadingIn = 1f;
    public float TimeSustain = 1f;
    public float TimeFadingOut = 1f;
    public float TimeEndingDelay = 0.5f;

    [Header("Scene References")]
    public CanvasGroup img;
    public AudioSource audioSource;
    public Image image;
    public TextMeshProUGUI text;

    [Header("Variables")]
    public float progress = 0f;
    public Action Callback;
    public bool IsPlaying = false;
    void Start()
    {
        image.sprite = LogoSprite;
        RectTransform imgRT = img.GetComponent<RectTransform>();
        imgRT.sizeDelta = new Vector2(LogoSprite.rect.width, LogoSprite.rect.height);
        imgRT.localScale = Vector2.one * LogoScale;

        text.text = Text;

        audioSource.clip = Audio;
        // Squaring gives a softer volume curve; for example, Volume 0.5 plays at 0.25.
        audioSource.volume = Volume * Volume;
    }

    void Update()
    {
        // With the defaults the stages end at 0.5, 1.5, 2.5, 3.5 and 4.0 seconds; at progress 3.0
        // the fade-out alpha is (3.5 − 3.0) / 1 = 0.5.
        if (IsPlaying)
        {
            progress += Time.deltaTime;

            //play sound
            if(progress > AudioDelay && hasPlayedAudio == false)
            {
                // The flag makes the clip start once per Play instead of restarting every frame
                // after AudioDelay.
                hasPlayedAudio = true;
                audioSource.Play();
            }

            //initial delay
            if (progress < TimeInitialDelay) img.alpha = 0f;

            //fading in stage
            if (progress >= TimeInitialDelay && progress < TimeInitialDelay + TimeFadingIn) img.alpha = (progress - TimeInitialDelay) / TimeFadingIn;

            //sustain
            if (progress >= TimeInitialDelay + TimeFadingIn && progress < TimeInitialDelay + TimeFadingIn + TimeSustain) img.alpha = 1f;

            //fading out stage
            if (progress >= TimeInitialDelay + TimeFadingIn + TimeSustain && progress < TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut) img.alpha = Mathf.Abs((TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut) - progress) / TimeFadingOut;

            //end delay
            if (progress >= TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut && progress < TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut + TimeEndingDelay) img.alpha = 0f;

            //effect stops once it ends
            if (progress >= TimeInitialDelay + TimeFadingIn + TimeSustain + TimeFadingOut + TimeEndingDelay)
            {
                // Callback is invoked without a check, so SetUp must have set it before the
                // sequence ends; in SplashController it starts the next logo or loads the scene.
                Callback();
                img.alpha = 0f;
                IsPlaying = false;
            }
        }
    }
    /// <summary>
    /// Hides the logo immediately so it is not visible before Play is called.
    /// </summary>
    public void SetUp(Action callback)
    {
        img.alpha = 0f;
        this.Callback = callback;
    }

    /// <summary>
    /// Resetting progress and the audio flag lets the same logo be played again.
    /// </summary>
    public void Play()
    {
        hasPlayedAudio = false;
        this.progress = 0;
        IsPlaying = true;
    }
}
