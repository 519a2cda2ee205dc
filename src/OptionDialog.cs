/*
 * A dialog that inherits everything from DialogBase and adds nothing.
 */
using UnityEngine;

public class OptionDialog : DialogBase
{
    
}
