using System;
using UnityEngine;

/// <summary>
/// Drags 3D objects whose name starts with "comida", keeping the grab offset so they do not jump to
/// the cursor.
/// </summary>
public class DragAndDrop : MonoBehaviour
{
    GameObject getTarget;
    bool isMouseDragging;
    Vector3 offsetValue;    
    Vector3 positionOfScreen;

    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            getTarget = ReturnClickedObject(out RaycastHit hitInfo);
            if (getTarget != null && getTarget.transform.name.StartsWith("comida"))
            {                 
                isMouseDragging = true;                
                //Convert world position to screen position.
                positionOfScreen = Camera.main.WorldToScreenPoint(getTarget.transform.position);
                offsetValue = getTarget.transform.position - 
                    Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z));
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            isMouseDragging = false;
        }

        //if the bool is true, drag the game object by updating it's transform
        if (isMouseDragging)
        {
            //track mouse position.
            Vector3 currentScreenSpace = new Vector3(Input.mousePosition.x, Input.mousePosition.y, positionOfScreen.z);
            //convert screen position to world position with offset changes.
            Vector3 currentPosition = Camera.main.ScreenToWorldPoint(currentScreenSpace) + offsetValue;            
            //It will update target gameobject's current postion.
            
            getTarget.transform.position = currentPosition;
        }
    }

    GameObject ReturnClickedObject(out RaycastHit hit)
    {
        GameObject target = null;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Raycast takes a direction, not a length, so the 10 only scales it and the ray range
        // stays unlimited.
        if (Physics.Raycast(ray.origin, ray.direction * 10, out hit))
        {
            target = hit.collider.gameObject;
        }
        return target;
    }
}
