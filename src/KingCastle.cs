using UnityEngine;

public class KingCastle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void aa() {
        // Needs a SpriteCharacter on this object; GetComponent returns null otherwise.
        this.GetComponent<SpriteCharacter>().SetCharacter(7, false);
    }
}
