/*
 * Glides the menu camera toward the location paired by index with whichever trigger object is
 * active. Update runs the move every frame; the camera stays put while no trigger is active.
 */
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;

namespace Assets.Source.Modules.HUD
{
    public class CameraMenuMovement : MonoBehaviour
    {

        float movementSpeed = 5f;
        float rotationSpeed = 5f;

        public Transform[] locations;         //locations to move between
        public GameObject[] triggerObjects;     //triggers to check

        Vector3 targetLocation = Vector3.zero ;
        Quaternion targetRotation = Quaternion.identity;

        public void Awake()
        {           
            init();
        }


        public void Start()
        {
        }


        public void Update()
        {
                moveCamera();
        }



        private void init()
        {
            // The lengths are compared only to log a mismatch; the method returns without changing
            // anything either way.
            byte locationsLength = (byte)locations.Length;
            byte triggerObjsLength = (byte)triggerObjects.Length;

            if (locationsLength != triggerObjsLength)
            {
                Debug.Log("Amount of objects and locations is not equal.");
                return;
            }
        }

        private void moveCamera()
        {
            Vector3 currentPlace = transform.position ;
            Quaternion currentRotation = transform.rotation ;

            for (int i = 0; i < locations.Length; i++)
            {
                // If several triggers are active, each writes the transform in turn from the same
                // starting pose, so the last active index wins.
                if (triggerObjects[i].activeSelf)
                {
                    targetLocation = locations[i].position;
                    targetRotation = locations[i].rotation;

                    // Lerping from the current pose by deltaTime × 5 each frame covers a share of
                    // the remaining gap, so motion eases out; at 60 fps that is about 8% per
                    // frame.
                    Vector3 newPosition = Vector3.Lerp(currentPlace , targetLocation, Time.deltaTime * movementSpeed);
                    Quaternion newRotation = Quaternion.Slerp(currentRotation, targetRotation, Time.deltaTime * rotationSpeed);

                    transform.position = newPosition;
                    transform.rotation = newRotation;
                }
            }
        }
    }
}
