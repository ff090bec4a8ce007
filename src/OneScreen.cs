/*
 * Switches between screens that are children of the app root. It finds the OneScreen whose
 * screenName matches, moves the main camera over it and, during play, activates only the matching
 * screen. Screens flagged dontDisable are left as they are. The last match is kept in the static
 * os, which Sage reads to tell which screen is showing. Counter listeners are refreshed after
 * every switch.
 */
using UnityEngine;

public class OneScreen: MonoBehaviour {

	public string screenName;
	public static OneScreen os;
  public static string screenShopName="screenShop";
  public static string screenPlay="screenPlay";
  public static string screenHiScores="screenHiScores";
	
  public bool dontDisable=false;//wtedy kiedy sam umiem o siebie dbac
	
	public static void SetCameraAtScreen(string screenName) {
    var isShop=screenShopName.Equals(screenName);
    // The ad banner is hidden on the shop screen and shown on every other screen.
    AdsTool.SetBannerVisible(!isShop);
		// The true argument includes inactive screens, so a hidden screen can still be found and
		// shown.
		OneScreen[] screens=App.app.rootGo.GetComponentsInChildren<OneScreen>(true);
		foreach(OneScreen s in screens){
			if(s.screenName.Equals(screenName)) {
				os=s;
				break;
			}
		}
		
		if(os==null){
			Debug.Log("screen lack: "+screenName);
			return ;
		}
		// Only x and y follow the screen; the camera keeps its own z depth.
		Camera.main.transform.position=new Vector3(os.transform.position.x, os.transform.position.y,Camera.main.transform.position.z);
		// Activation is toggled only while playing, so in the editor every screen stays as it is.
		if(Application.isPlaying){		
			foreach(OneScreen s in screens){
        if(s.dontDisable){
          continue;
        }
				bool isCurrent=s.name.Equals(screenName);
				Go.SetActive(s.gameObject, isCurrent);
			}
		}
    
    Counter.RefreshAllListeners();
	}

  internal static void ShowShop() {
    OneScreen.SetCameraAtScreen(OneScreen.screenShopName);
  }
  

}
