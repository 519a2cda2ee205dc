/*
 * A two-frame sprite animation for a character on a SpriteRenderer. Start shows the first frame
 * and begins animating, and Update then shows a new frame every nextAnimationTime seconds, looping
 * through characterSprites. SetCharacter loads the frames by name for a given id and facing.
 * StopAnimation pauses the animation, and StartAnimation restarts it from frame 0.
 */
using UnityEngine;

public class SpriteCharacter : MonoBehaviour {

    public Sprite[] characterSprites;
    private SpriteRenderer characterImage;

    public float animationTime;
    public float nextAnimationTime = 0.5f;
    public int animationIndex;

    public int characterIndex = -1;

    private bool isActive;

    void Start () {
        characterImage  = GetComponent<SpriteRenderer>();
        // characterSprites must have at least one entry by the time Start runs.
        characterImage.sprite = characterSprites[0];
        StartAnimation();
    }
	
    void Update () {
        UpdateAnimation();
    }

    public void SetCharacter(int characterId,bool isback = true)
    {
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprite/Character");

        // The back view uses frames _3 and _4 and the front view uses _1 and _2, so id 5 facing
        // front gives "cha5_1" and "cha5_2". A missing name gives null.
        string animNum1 = "_3";
        string animNum2 = "_4";
        if (!isback)
        {
            animNum1 = "_1";
            animNum2 = "_2";
        }
        // Two slots are written, so the array needs a length of at least 2.
        characterSprites[0] = System.Array.Find(sprites, sprite => sprite.name.Equals("cha" + characterId + animNum1));
        characterSprites[1] = System.Array.Find(sprites, sprite => sprite.name.Equals("cha" + characterId + animNum2));

        characterIndex = characterId;
    }

    public void StartAnimation()
    {
        isActive = true;
        animationIndex = 0;
        animationTime = 0;
    }

    public void StopAnimation()
    {
        isActive = false;
    }

    public void UpdateAnimation()
    {
        if (!isActive) return;

        animationTime += Time.deltaTime;

        if(animationTime >= nextAnimationTime)
        {
            // Shows the frame at animationIndex, then advances. With two frames and 0.5 seconds,
            // the sprites alternate every half second, and the first change comes after 0.5
            // seconds.
            characterImage.sprite = characterSprites[animationIndex];
            animationIndex++;
            animationTime = 0;
            // The index wraps when it reaches exactly the array length.
            if (animationIndex == characterSprites.Length)
            {
                animationIndex = 0;
            }
        }
    }
}
