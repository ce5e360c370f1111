using UnityEngine;
using MLSpace;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.Events;
using UnityEngineInternal;

/// <summary>
/// Turns single-finger horizontal drags into RotationY changes on smoothFollow. Vertical drags are
/// only logged.
/// </summary>
public class CameraSwipeControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    Vector2 _fingerStartPos = Vector2.zero;

    float _fingerStartTime = 0f;

    float _minSwipeDist = 20f;

    float _maxSwipeTime = 0.5f;

    public SmoothFollow2 smoothFollow;

    [Space(10)]
    [Header("Events")]
    public UnityEvent OnUp;

    public UnityEvent OnDown;

    public UnityEvent OnLeft;

    public UnityEvent OnRight;

    public UnityEvent OnTap;

    public UnityEvent OnDoubleTap;

    Vector3 fp; //first finger position
    Vector3 lp; //last finger position

    float dragDistance;        //minimum distance for a swipe to be registered

    public float swipeSpeed = 1;

    float swipeOffSet = 3f;

    void Start()
    {
        // Integer math, computed once: 1080 px height gives 162 px.
        dragDistance = Screen.height * 15 / 100; //dragDistance is 15% height of the screen
    }

    void Update()
    {
        if (Input.touchCount == 1) // user is touching the screen with a single touch
        {
            var touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                fp = touch.position;
                // lp starts equal to fp, so a new touch begins with no drag.
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on how they moved
            {
                lp = touch.position;
                // Measured from where the touch began, so once past the threshold every Moved
                // frame keeps rotating.
                if (Mathf.Abs(lp.x - fp.x) > dragDistance || Mathf.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y))
                    {   //If the horizontal movement is greater than the vertical movement...
                        if (lp.x > fp.x)  //If the movement was to the right)
                        {   //Right swipe
                            // The += runs before Lerp, so the change is swipeSpeed × swipeOffSet ×
                            // deltaTime, e.g. 1 × 3 × 0.016 = 0.048 degrees per frame.
                            smoothFollow.RotationY = Mathf.Lerp(smoothFollow.RotationY, smoothFollow.RotationY += swipeSpeed, swipeOffSet * Time.deltaTime);
                        }
                        else
                        {   //Left swipe
                            smoothFollow.RotationY = Mathf.Lerp(smoothFollow.RotationY, smoothFollow.RotationY -= swipeSpeed, swipeOffSet * Time.deltaTime);
                        }
                    }
                    else
                    {   //the vertical movement is greater than the horizontal movement
                        if (lp.y > fp.y)  //If the movement was up
                        {   //Up swipe

                            Debug.Log("Up Swipe");
                        }
                        else
                        {   //Down swipe

                            Debug.Log("Down Swipe");
                        }
                    }
                }
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
    }
    public void OnPointerUp(PointerEventData eventData)
    {
    }

}
