/*
 * One treasure box on the field, tied to a shared TreasureState and a tap button in a separate UI
 * layer. Init marks the state Set, starts a 30-second life and creates a button that tracks the
 * box and holds its reward text. While the state is Set, the life counts down, and at zero the box
 * is removed and the state reset to None. A tap sets the state to Open and runs a coroutine that
 * pulses the box, swaps the sprite, shows the text, sends an open-treasure task and destroys the
 * box. Destroying the box also destroys its button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class TreasureBox : MonoBehaviour
{
    public const float LifeMax = 30.0f;
    public const string UILayerName = "TreasureBoxUILayer";

    public GameObject BtnUIPrefab;
    GameObject BtnUI;
    
    public Sprite[] BoxSprites;
    public SpriteRenderer BoxImage;

    public Text MoneyText;
    public GameObject MoneyObj;

    public TreasureState State;
    public float Life;

    void OnDestroy()
    {
        // The button is parented under the UI layer rather than this object, so it must be
        // destroyed separately here.
        Destroy(BtnUI);
    }

    void Update()
    {
        UpdateLife();
    }

    public void Init(TreasureState state)
    {
        State = state;
        State.Phase = TreasureState.Phases.Set;
        BoxImage.sprite = BoxSprites[0];

        Life = LifeMax;

        BtnUI = Instantiate(BtnUIPrefab);
        BtnUI.GetComponent<TrackingUI>().Target = gameObject;
        // OnTap checks for Set, so taps after the box starts opening are ignored.
        BtnUI.GetComponent<Button>().onClick.AddListener(OnTap);

        MoneyObj = BtnUI.transform.FindChild("MoneyText").gameObject;
        MoneyObj.transform.FindChild("Text").gameObject.GetComponent<Text>().text = State.InText;
        MoneyObj.SetActive(false);

        // The parent is found by name, so the scene needs an object named UILayerName; passing
        // false keeps the prefab's local layout.
        BtnUI.transform.SetParent(GameObject.Find(UILayerName).transform, false);

        // Only x and y come from the state; z is always 0.
        transform.localPosition = new Vector3(State.SetPos.x, State.SetPos.y, 0);
    }

    public IEnumerator IEOpenBox()
    {
        SE.Play(SE.IDs.SE_09);

        var addsize = 0.3f;
        var time = 0.2f;
        // Each of the three passes grows the scale from 1.0 to about 1.06 (0.3 × 0.2) over 0.2
        // seconds, then the next pass restarts at 1.0, so the box pulses three times.
        while (time >= 0.0f)
        {
            var size = 1.0f + addsize * (0.2f - time);
            transform.localScale = new Vector3(size, size, size);
            time -= Time.deltaTime;
            yield return null;
        }
        time = 0.2f;
        while (time >= 0.0f)
        {
            var size = 1.0f + addsize * (0.2f - time);
            transform.localScale = new Vector3(size, size, size);
            time -= Time.deltaTime;
            yield return null;
        }
        time = 0.2f;
        while (time >= 0.0f)
        {
            var size = 1.0f + addsize * (0.2f - time);
            transform.localScale = new Vector3(size, size, size);
            time -= Time.deltaTime;
            yield return null;
        }

        BoxImage.sprite = BoxSprites[1];
        transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);

        // A money box sends its task as soon as the sprite changes. Any other type sends it 1.4
        // seconds later, after the text has been shown for 1 second.
        if (State.Type == TreasureState.Types.Money)
        {
            GameManager.OnRequestTask(new GTOpenTreasure(State));
        }

        yield return new WaitForSeconds(0.4f);
        MoneyObj.SetActive(true);
        yield return new WaitForSeconds(1.0f);

        if (State.Type != TreasureState.Types.Money)
        {
            GameManager.OnRequestTask(new GTOpenTreasure(State));
        }

        // OnDestroy then removes the button as well.
        Destroy(gameObject);

        yield return null;
    }

    public void UpdateLife()
    {
        // The life counts down only in Set, so a box that is opening cannot time out.
        if (State.Phase == TreasureState.Phases.Set)
        {
            Life -= Time.deltaTime;

            if (Life <= 0.0f)
            {
                State.Phase = TreasureState.Phases.None;
                Destroy(gameObject);
            }
        }
    }

    public void OnTap()
    {
        if (State.Phase == TreasureState.Phases.Set)
        {
            State.Phase = TreasureState.Phases.Open;            
            StartCoroutine(IEOpenBox());
        }
    }
}
