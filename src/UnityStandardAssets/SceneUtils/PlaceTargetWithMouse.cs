using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
    /// <summary>
    /// Needs a camera tagged MainCamera and a 3D collider under the cursor, because Physics.Raycast
    /// ignores 2D colliders.
    /// </summary>
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn;
        public float surfaceOffset = 1.5f;


        // Update is called once per frame
        private void Update()
        {
            // make sure the user pressed the mouse down
            if (!Input.GetMouseButtonDown(0))
            {
                return;
            }

            var mainCam = Camera.main;

            // We need to actually hit an object
            RaycastHit hit = new RaycastHit();
            if (
				!Physics.Raycast(mainCam.ScreenPointToRay(Input.mousePosition), 
                    out hit))
			{
				return;
			}

            // We need to hit a surface
            // Move the cube to the hit point and offset by the normal
            // multiplied by the know height of the cube
            transform.position = hit.point + hit.normal * surfaceOffset;

            // The receiver must define SetTarget taking a Transform, or SendMessage logs an error.
            if (setTargetOn != null) {
                setTargetOn.SendMessage ("SetTarget", transform);
            }

            return;
        }
    }
}
