/*
 * Shows a two-frame character animation on an Image. SetCharacter loads the frames named cha<id>_1
 * and cha<id>_2 from the Sprite/Character resources, and Update swaps between them every
 * nextAnimationTime seconds while the animation is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICharacter : MonoBehaviour
{
    public Sprite[] characterSprites;
    public float animationTime;
    public float nextAnimationTime = 0.5f;
    public int animationIndex;
    /// <summary>
    /// -1 means no character has been loaded, so the first SetCharacter call loads whatever id it
    /// gets.
    /// </summary>
    public int characterIndex = -1;

    private Image characterImage;

    private bool isActive;

    private void Start()
    {
        //状態を取得
        characterImage = GetComponent<Image>();

        StartAnimation();
    }
    // Update is called once per frame
    private void Update ()
    {
        UpdateAnimation();
    }

    //キャラを変更する
    public void SetCharacter(int characterId)
    {
        // Setting the same id again skips the resource load.
        if (characterId != characterIndex)
        {
            Sprite[] sprites = Resources.LoadAll<Sprite>("Sprite/Character");
            characterSprites = new Sprite[2];

            //スプライトを探す
            characterImage  = GetComponent<Image>();

            // Array.Find returns null when no sprite has the requested name.
            characterImage.sprite = System.Array.Find(sprites, sprite => sprite.name.Equals("cha" + characterId + "_1"));

            //探した名前を入れる
            characterSprites[0] = System.Array.Find(sprites, sprite => sprite.name.Equals("cha" + characterId + "_1"));
            characterSprites[1] = System.Array.Find(sprites, sprite => sprite.name.Equals("cha" + characterId + "_2"));

            characterIndex = characterId;
        }
    }

    //アニメーション開始
    public void StartAnimation()
    {
        // Restarts from the first frame with the timer at zero.
        isActive = true;
        animationIndex = 0;
        animationTime  = 0;
    }
    //アニメーション停止
    public void StopAnimation()
    {
        isActive = false;
    }

    //表情アニメーションを更新
    public void UpdateAnimation()
    {
        //有効だったら
        if (isActive == true)
        {
            //時間を更新
            animationTime += Time.deltaTime;

            //時間が来たら
            if (animationTime >= nextAnimationTime)
            {
                //キャラ変更
                characterImage.sprite = characterSprites[animationIndex];
                // Example with 0.5 seconds: frame 0 shows at 0.5s and frame 1 at 1.0s, then the
                // index wraps to 0; any time past the threshold is dropped by the reset.
                animationIndex++;

                //アニメ時間をリセット
                animationTime = 0;
                //最初の画像まで戻す
                if (animationIndex == characterSprites.Length)
                {
                    animationIndex = 0;
                }
            }
        }

    }

}
