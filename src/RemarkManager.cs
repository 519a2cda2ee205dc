using UnityEngine;

/// <summary>
/// 備考管理
/// </summary>
public class RemarkManager : MonoBehaviour
{
    /// <summary>
    /// Start
    /// </summary>
    void Start()
    {

    }


    /// <summary>
    /// Update
    /// </summary>
    void Update()
    {

    }
}
