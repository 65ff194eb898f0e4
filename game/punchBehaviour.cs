/*
 * Turns a short tap on this object into a message. On release, if the pointer moved at most 30
 * pixels and a ray from GUI_CAM hits this GameObject within 100 units, myAction is sent to
 * myInterface.
 */
using System;

[Serializable]
public class punchBehaviour : UnityEngine.MonoBehaviour
{
    private bool mouseDown;

    private UnityEngine.Vector2 startMousePos;

    public UnityEngine.Camera GUI_CAM;

    public UnityEngine.GameObject myInterface;

    public string myAction;

    public punchBehaviour()
    {
        myAction = string.Empty;
    }

    public virtual void  Start ()
    {
    }

    public virtual void  Update ()
    {
        if (UnityEngine.Input.GetMouseButton(0))
        {
            // Records the press position only on the first frame the button is held.
            if (!mouseDown)
            {
                mouseDown = true;
                startMousePos = UnityEngine.Input.mousePosition;
            }
        }
        else
        {
            if (!mouseDown)
            {
                return;
            }
            mouseDown = false;
            // A release more than 30 pixels from the press counts as a drag and is ignored.
            if (UnityEngine.Vector2.Distance(startMousePos, UnityEngine.Input.mousePosition) > 30)
            {
                return;
            }
            UnityEngine.Ray ray = GUI_CAM.ScreenPointToRay(UnityEngine.Input.mousePosition);
            UnityEngine.RaycastHit hit;
            if (UnityEngine.Physics.Raycast(ray, out hit, 100) && hit.transform.gameObject == this.gameObject)
            {
                if (myInterface)
                {
                    myInterface.SendMessage(myAction, null, UnityEngine.SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
