/*
 * Car purchase entry whose Awake also runs in the editor through ExecuteInEditMode, calling the
 * base class's asset setup and editor refresh.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source;
using Assets.Source.Modules.Car;
using Assets.Source.Base;

namespace Assets.Source.Modules.HUD
{
    [ExecuteInEditMode]
    public class CarPurchaseMenu : BasePurchasableItem
    {
    	public void Awake()
    	{
            initAssets();
		    updateEditor();	
    	}

    	public void Update()
    	{
    	}
      
    }
}
