/*
 * Replaces the base map movement with horizontal wrap-around using two copies of the map: after
 * Map1 moves, Map2 is placed one map width beside it toward x = 0, and when Map2 passes 0 the two
 * swap roles, taking the Pins child along. Pins outside ±size·aspect in x are shifted by one map
 * width. The base x and y clamps give way to a y-only limit, and nothing moves for a zero offset,
 * though UpdateBounds always runs.
 */
using UnityEngine;



public class MapMoveWorld : MapMove
{
    #region Inspector

    public GameObject Map2;

    #endregion

    #region Methods

    public override void SetOffset(Vector2 offset)
    {
        if (offset != Vector2.zero)
        {
            offset = new Vector2(offset.x, Mathf.Clamp(offset.y, -(2f - GetComponent<Camera>().orthographicSize) / 2f, (2f - GetComponent<Camera>().orthographicSize) / 2f));
            Map1.transform.Translate(new Vector2(offset.x * Map1.transform.localScale.x, offset.y * Map1.transform.localScale.y));

            // Keeps Map1's vertical edges beyond the view: with y scale 2 and size 0.5, Map1's y
            // stays within ±0.5.
            float maxPos = (Map1.transform.localScale.y - GetComponent<Camera>().orthographicSize * 2f) / 2f;
            
            Map1.transform.position = new Vector3(Map1.transform.position.x, Mathf.Clamp(Map1.transform.position.y, -maxPos, maxPos), 0);
            
            Transform pins = Master.FindInChildrens(Map1.transform, "Pins"); 
            
            foreach (Transform child in pins)
            {
                if (child.position.x < -GetComponent<Camera>().orthographicSize * Screen.width / Screen.height)
                {
                    child.position += new Vector3(Map1.transform.lossyScale.x, 0, 0);
                }
                
                else if (child.position.x > GetComponent<Camera>().orthographicSize * Screen.width / Screen.height)
                {
                    child.position -= new Vector3(Map1.transform.lossyScale.x, 0, 0);
                }
            }
            
            if (Map1.transform.position.x < 0)
            {
                Map2.transform.position = Map1.transform.position + new Vector3(Map1.transform.localScale.x, 0, 0);

                if (Map2.transform.position.x < 0)
                {
                    // Detaching and reattaching moves the pins under the new Map1.
                    pins.parent = null;
                    
                    GameObject tempChange = Map1;
                    Map1 = Map2;
                    Map2 = tempChange;

                    pins.parent = Map1.transform;
                }
            }

            else
            {
                Map2.transform.position = Map1.transform.position - new Vector3(Map1.transform.localScale.x, 0, 0);

                if (Map2.transform.position.x > 0)
                {
                    pins.parent = null;
                    
                    GameObject tempChange = Map1;
                    Map1 = Map2;
                    Map2 = tempChange;

                    pins.parent = Map1.transform;
                }
            }

        }

        UpdateBounds();
    }

    #endregion
}
