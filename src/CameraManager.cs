/*
 * Locks the camera viewport to a centred 720:1280 portrait aspect with black bars on the spare
 * axis. Init reruns from Awake and after any later screen-width change, and GetMainCamera returns
 * null until Init first runs.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour
{
    //相机看到的虚拟尺寸
    private const float BaseRatio = 0.5625f; //720/1280

    //unity主摄像头
    private static Camera MainCamera;

    //相机在屏幕的位置
    private Rect BaseRect;

    //记录屏幕大小,用来判断当前屏幕大小有没有改变
    private int oldWidth;

    void Awake()
    {
        Init();
    }


    public void Init()
    {
        //初始化屏幕显示区域,默认为黑边
        InitBaseRect();
        InitCamera();
        MainCamera = this.gameObject.GetComponent<Camera>();
    }

    public static Camera GetMainCamera()
    {
        return MainCamera;
    }

    public void InitBaseRect()
    {
        float newRatio = (float)Screen.width / Screen.height;
        if (BaseRatio > newRatio)
        {
            //黑边方式为上下黑边
            float h = Screen.width * 1.7777778f / Screen.height;
            float y = (1.0f - h) * 0.5f;
            BaseRect = new Rect(0, y, 1f, h);
        }
        else
        {
            //黑边方式为左右黑边
            float w = Screen.height * BaseRatio / Screen.width;
            float x = (1.0f - w) * 0.5f;
            BaseRect = new Rect(x, 0, w, 1f);
        }
    }

    public void InitCamera()
    {
        GetComponent<Camera>().rect = BaseRect;
    }

    void Update()
    {
        if (oldWidth != Screen.width)
        {
            oldWidth = Screen.width;
            Init();
        }
    }
}
