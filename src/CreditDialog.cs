/*
 * A credit dialog with a name constant and an empty Init; DialogBase supplies its behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditDialog : DialogBase
{
    public const string DialogName = "CreditDialog";

    public void Init()
    {

    }
}
