/*
 * Shows one page of chat text with a typewriter effect, along with a map picture and a speaker
 * portrait. SetText starts the effect, and Update calls ChatAnimation every frame to reveal one
 * more character every nextTime seconds, optionally with a tick sound. SkipAnimation clears
 * playAnimation, so the next frame shows the full text. ChatButton reads playAnimation to choose
 * between skipping and advancing. Start must run before SetText, because Start looks up the child
 * components.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChatWindow : MonoBehaviour
{
    private Text textBox;
    private Image mapImage;
    /// <summary>
    /// SetText indexes this array by mapId, so with the default length mapId must be 0 or 1.
    /// </summary>
    public Sprite[] mapSprite = new Sprite[2];

    public bool playAnimation = false;
    private string nextText = string.Empty;
    /// <summary>
    /// Seconds between revealed characters.
    /// </summary>
    private float nextTime = 0.1f;

    private GameObject nextObject;
    private UICharacter uiCharacter;

    /// <summary>
    /// Sound per revealed character: 1 and 2 choose a sound, and any other value is silent.
    /// </summary>
    int seid = -1;

    void Start()
    {
        textBox = transform.FindChild("Text").GetComponent<Text>();
        mapImage = transform.FindChild("map").GetComponent<Image>();
        nextObject = transform.FindChild("NextImage").gameObject;
        uiCharacter = transform.FindChild("Image").GetComponent<UICharacter>();
    }

    void Update()
    {
        ChatAnimation();
    }

    public void SetText(int characterId, int mapId, string str, bool isNextPage,int seid)
    {
        SetChatAnimation(str,seid);
        mapImage.sprite = mapSprite[mapId];

        RectTransform rectTransform = uiCharacter.gameObject.GetComponent<RectTransform>();
        // Character 6 gets a larger portrait, 192 instead of 128.
        if (characterId == 6)
        {
            rectTransform.sizeDelta = new Vector2(192, 192);
        }
        else
        {
            rectTransform.sizeDelta = new Vector2(128, 128);
        }

        uiCharacter.SetCharacter(characterId);

        if (isNextPage)
        {
            nextObject.SetActive(true);
        }
        else
        {
            nextObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the counters so the reveal starts from nothing; an empty text finishes at the first
    /// check of the next frame.
    /// </summary>
    private void SetChatAnimation(string text,int se)
    {
        nextText = text;
        playAnimation = true;
        shownLength = 0;
        currentTime = 0.0f;
        seid = se;
    }

    int shownLength = 0;
    float currentTime = 0.0f;

    private void ChatAnimation()
    {
        // Checked before the step, so an empty text or a skipped animation shows in full without
        // revealing a character first.
        if (shownLength >= nextText.Length || !playAnimation)
        {
            playAnimation = false;
            textBox.text = nextText;
        }

        if (playAnimation)
        {
            currentTime += Time.deltaTime;
            if (currentTime >= nextTime)
            {
                currentTime = 0.0f;
                shownLength++;
                // shownLength is at most nextText.Length here, so Substring stays in range; e.g.
                // "abc" shows "a", "ab", "abc" at 0.1 second steps.
                textBox.text = nextText.Substring(0, shownLength);

                switch (seid)
                {
                    case 1:
                        SE.Play(SE.IDs.SE_02_1);
                        break;
                    case 2:
                        SE.Play(SE.IDs.SE_02_2);
                        break;
                }
            }
        }

        // Checked again after the step, so the frame that reveals the last character also clears
        // playAnimation and lets the next tap advance.
        if (shownLength >= nextText.Length || !playAnimation)
        {
            playAnimation = false;
            textBox.text = nextText;
        }
    }

    public void SkipAnimation()
    {
        playAnimation = false;
    }
}
