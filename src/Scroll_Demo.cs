/*
 * Drives a vertical scroll view. This object acts as a handle whose y position is kept just inside
 * minScrollHeight..maxScrollHeight. Each frame that y is negated, scaled by scrollViewSpeed and
 * copied to the content object. The handle moves either by a mouse drag or by the scroll wheel
 * while the pointer is over scrollViewCam's viewport. OnMouseDown and OnMouseDrag set flags that
 * block wheel scrolling until Update sees the left button released.
 */
using UnityEngine;

public class Scroll_Demo : MonoBehaviour {

    public GameObject go_scrollContentObj;
    public static float maxScrollHeight=4f, minScrollHeight=-4f;
    public Camera scrollViewCam;
    private float mouseXpos, mouseYpos, scrollPos, mouseScrollPos=-2.5f;
    Vector3 screenPoint, offset, scrollScreenPoint, scrollOffset;
    private float screenHeight,screenWidth;
    public float scrollViewSpeed=3f;

    bool boolMouseDrag,boolMouseDown;
    
    public Vector3 mousePosInScreen;
	void Start () 
    {
        // The y position is maxScrollHeight minus x, e.g. x=0 starts the handle at y=4, which
        // Update then pulls back to 3.99.
        transform.position = new Vector3(transform.position.x, maxScrollHeight - transform.position.x, transform.position.z);
	}
   
    void OnMouseDown()
    {
        boolMouseDown = true;
        screenPoint = Camera.main.WorldToScreenPoint(transform.position);
        // Only the cursor's y is used for this world-space offset, which keeps the grab point
        // under the cursor during the drag.
        offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(screenPoint.x, CALBEVIK.InputX.mousePosition.y, screenPoint.z));
    }

	// Update is called once per frame
	void Update () 
    {

        screenHeight = Screen.height;
        screenWidth = Screen.width;
        mousePosInScreen = scrollViewCam.ScreenToViewportPoint(CALBEVIK.InputX.mousePosition);


        if (transform.position.y >= maxScrollHeight)
        {
            // Setting y 0.01 inside the bound leaves the handle where the next frame's check no
            // longer fires.
            transform.position = new Vector3(transform.position.x, maxScrollHeight - 0.01f, transform.position.z);
        }

        else if (transform.position.y <= minScrollHeight)
        {
            transform.position = new Vector3(transform.position.x, minScrollHeight + 0.01f, transform.position.z);
        }


        // The content moves opposite to the handle: a handle at y=2 with speed 3 puts the content
        // at y=-6.
        go_scrollContentObj.transform.position = new Vector3(go_scrollContentObj.transform.position.x, -transform.position.y*scrollViewSpeed, go_scrollContentObj.transform.position.z);

        mouseScrollPos = Mathf.Clamp(mouseScrollPos, minScrollHeight, maxScrollHeight);
        scrollPos = Mathf.Clamp(scrollPos, minScrollHeight, maxScrollHeight);


        // Viewport coordinates in 0..1 mean the pointer lies over scrollViewCam's view.
        if (mousePosInScreen.x >= 0 && mousePosInScreen.x <= 1f && mousePosInScreen.y >= 0 && mousePosInScreen.y <=1f)
        {
                if (boolMouseDown == false && boolMouseDrag == false)
                {



                    mouseScrollPos = transform.position.y;
                    mouseScrollPos = mouseScrollPos + Input.GetAxis("Mouse ScrollWheel");
                    transform.position = new Vector3(transform.position.x, mouseScrollPos, transform.position.z);
                }
        }

        if (CALBEVIK.InputX.GetMouseButtonUp(0))
        {
            boolMouseDown = false;
            boolMouseDrag = false;
        
        
        }
    }
    
    void OnMouseDrag()
    {
        boolMouseDrag = true;
        Vector3 curScreenPoint = new Vector3(screenPoint.x,CALBEVIK.InputX.mousePosition.y,screenPoint.z);
        // The screen x and depth stay those of the grab point, so only the cursor's vertical
        // movement moves the handle.
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
    }
}
