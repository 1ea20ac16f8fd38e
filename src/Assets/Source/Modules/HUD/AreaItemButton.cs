/*
 * Locks or unlocks a menu area button from saved game progress, re-checking every frame. Awake
 * loads the levels and persistent data assets from Resources, and Start remembers the area image's
 * scene sprite. Update compares progress with a per-area threshold. When locked, the button is
 * non-interactable, its image shows the lock sprite at a smaller scale and the separate unlock
 * button is shown. When unlocked, the remembered sprite and scale return and the unlock button
 * hides.
 */
using Assets.Source.Base;
using Assets.Source.Modules.AssetsHandling;
using UnityEngine;

using UnityEngine.UI ;

namespace Assets.Source.Modules.HUD
{
    public class AreaItemButton : MonoBehaviour
    {

        public enum AREA
        {
            TOY_ROOM  ,
            KITCHEN   ,
            ATTIC   
        }
        public AREA area;

        public Sprite lockSprite;
        public Image areaImage;
        /// <summary>
        /// Sprite the area image had in the scene, cached in Start so it can be restored after the
        /// lock sprite was shown.
        /// </summary>
        Sprite currentImage; 

        public Button unlockButton;
        

        public LevelsDataAsset levelsData ;
        public PersistentDataAssets persistentData;

        Vector3 areaImageScale;
        Vector3 lockImageScale;

    	public void Awake()
    	{
            levelsData = Resources.Load("DataObjects/LevelsDataAsset") as LevelsDataAsset ;            
            persistentData =(PersistentDataAssets) Resources.Load("DataObjects/PersistentData") as PersistentDataAssets ;

        if(!unlockButton){
            Debug.Log("Unlock button is not assigned to " + gameObject.name + ".");
        }
    	}

    
    	public void Start()
    	{
            currentImage = areaImage.GetComponent<Image>().sprite ;
            // Unlocked areas draw at 0.9 scale, the lock icon at 0.7.
            areaImageScale = new Vector3( 0.9f, 0.9f, 1f);
            lockImageScale = new Vector3( 0.7f, 0.7f, 1f);

    	}

    
    	public void Update()
    	{
    		updateButtonState();
    	}


    public void updateButtonState(){
        int gameProgress = levelsData.getGameProgress();

        // Each constant has 1 added and the checks subtract it again, so the kitchen opens at
        // gameProgress 6 or more and the attic at 10 or more.
        const int KITCHEN_UNLOCK_LEVEL = 6 +1  ;
        const int ATTIC_UNLOCK_LEVEL = 10 + 1;

        switch(area){

            // The toy room has no threshold, so its button keeps whatever state the scene gives
            // it.
            case AREA.TOY_ROOM:
            break;

            case AREA.KITCHEN:
                if(gameProgress >= KITCHEN_UNLOCK_LEVEL - 1 ){
                    GetComponent<Button>().interactable = true ;
                    areaImage.GetComponent<Image>().sprite = currentImage ;
                    areaImage.GetComponent<RectTransform>().localScale = areaImageScale;
                    
                    // The activeSelf checks keep SetActive from being called every frame when the
                    // state already matches.
                    if(unlockButton.gameObject.activeSelf){
                        unlockButton.gameObject.SetActive(false);
                    }
                }

                // This condition is the exact complement of the one above, so each frame applies
                // exactly one of the two states.
                if(gameProgress < KITCHEN_UNLOCK_LEVEL - 1){
                    GetComponent<Button>().interactable = false ;
                    areaImage.GetComponent<Image>().sprite = lockSprite ;
                    areaImage.GetComponent<RectTransform>().localScale = lockImageScale;
                    if(!unlockButton.gameObject.activeSelf){
                        unlockButton.gameObject.SetActive(true);
                    }
                }
            break;

            case AREA.ATTIC:
                if(gameProgress >= ATTIC_UNLOCK_LEVEL - 1){
                    GetComponent<Button>().interactable = true ;
                    areaImage.GetComponent<Image>().sprite = currentImage ;
                    areaImage.GetComponent<RectTransform>().localScale = areaImageScale;
                    
                    if(unlockButton.gameObject.activeSelf){
                        unlockButton.gameObject.SetActive(false);
                    }
                }

                if(gameProgress < ATTIC_UNLOCK_LEVEL - 1){
                    GetComponent<Button>().interactable = false ;
                    areaImage.GetComponent<Image>().sprite = lockSprite ;
                    areaImage.GetComponent<RectTransform>().localScale = lockImageScale;
                    if(!unlockButton.gameObject.activeSelf){
                        unlockButton.gameObject.SetActive(true);
                    }
                }
            break;
        }
    }
    }
}
